/*
 * Redirects the process-wide Console output into two string callbacks: constructing an instance
 * makes it Console.Out at once, and the string overloads of Write and WriteLine forward their text
 * to cbWrite and cbWriteLine.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;

namespace SolreRen.UtilityClasses
{
    /// <summary>
    /// Override the normal Console output to something custom
    /// </summary>
    internal class ConsoleOutputOverride : TextWriter
    {
        public delegate void ParmString(string Text);

        #region Events
        private event ParmString eWrite;
        private event ParmString eWriteLine;
        #endregion

        public ConsoleOutputOverride()
        {
            Console.SetOut(this);

        }// Constructor

        public ParmString cbWrite
        {
            get { return eWrite; }
            set { eWrite = value; }
        }

        public ParmString cbWriteLine
        {
            get { return eWriteLine; }
            set { eWriteLine = value; }
        }

        /// <summary>
        /// TextWriter requires an encoding; text goes straight to the callbacks as strings, so this
        /// value is only reported.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.Default; }
        }

        public override void Write(string value)
        {
            eWrite(value);
        } // Console.Write

        public override void WriteLine(string value)
        {
            eWriteLine(value);
        }
    }
}
