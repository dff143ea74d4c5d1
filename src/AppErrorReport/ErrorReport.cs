/*
 * Declares result values for an update type and a struct of plain text fields that describes an
 * application error, with inner exception texts held as an array.
 */
namespace AppErrorReport
{
    public enum eReturnUpdateType {NoUpdate, ApplicationUpdate, InformationUpdate };

    public struct stErrorReport
    {
        public string ApplicationName;
        public string ApplicationVersion;
        public string Execption;
        public string ExtraInformation;
        public string DateOfError;
        public string CultureOfMachine;
        public string[] InnerExecption;

    }
}
