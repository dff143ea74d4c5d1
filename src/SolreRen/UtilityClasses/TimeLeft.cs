using System;

namespace SolreRen.UtilityClasses
{
    public class TimeLeft
    {
        // this is in seconds
        private const int gMinSampleTime = 1;
        // this is in seconds
        private const int gBestSampleTime = 30;

        /// <summary>
        /// Last Bytes per sec calculation
        /// </summary>
        private long gLastBytesPrSec;

        /// <summary>
        /// Sample one
        /// </summary>
        private SampleInfo gStartSample;
        /// <summary>
        /// Sample two
        /// </summary>
        private SampleInfo gEndSample;

        /// <summary>
        /// Time for last averge calculation
        /// </summary>
        private DateTime gLastAvrCalculationTime;
        /// <summary>
        /// Last time we have given an result on TimeLeft
        /// </summary>
        private DateTime gLastTimeLeftGotten;

        /// <summary>
        /// Last number of seconds left on download
        /// </summary>
        private int gLastSecoundsSample;

        /// <summary>
        /// Should we calculate a timeleft sample?
        /// </summary>
        private bool gUpdateTimeLeft;

        /// <summary>
        /// Time Span holder
        /// </summary>
        private TimeSpan gTempTimeSpan;

        /// <summary>
        /// This value are referring to the current AVR speed
        /// </summary>
        private long gAvrSpeedCalculation;

        public TimeLeft()
        {
            gStartSample = new SampleInfo();
            gEndSample = new SampleInfo();

            gLastSecoundsSample = 0;

            gStartSample.SampleAdded = false;
            gEndSample.SampleAdded = false;

            ClearSampleList();
        }
        /// <summary>
        /// Add a new bytes on the download procedure.
        /// </summary>
        /// <param name="NewSample"></param>
        public void AddSample(long NewSample)
        {
            if (gStartSample.SampleAdded == false)
            {
                gStartSample.Sample = NewSample;
                gStartSample.SampleTime = DateTime.Now;
                gStartSample.SampleAdded = true;
            }
            else
            {
                gEndSample.Sample = NewSample;
                gEndSample.SampleTime = DateTime.Now;
                gEndSample.SampleAdded = true;
            }
        }

        /// <summary>
        /// Clears all memory and restore defaults.
        /// </summary>
        public void ClearSampleList()
        {
            gEndSample.Sample = long.MinValue;
            gLastAvrCalculationTime = DateTime.Now;

            gStartSample.SampleAdded = false;
            gEndSample.SampleAdded = false;
        }

        /// <summary>
        /// Get the current bytes pr sec calculation.
        /// </summary>
        /// <returns></returns>
        public long GetBytesPrSec()
        {
            long ReturnValue;
            TimeSpan MyTime;
            int SampleTime;

            if (gEndSample.SampleAdded && gStartSample.SampleAdded)
            {
                MyTime = DateTime.Now - gLastAvrCalculationTime;

                if (MyTime.TotalSeconds <= gMinSampleTime)
                {
                    return gLastBytesPrSec;
                }
            }
            else
            {
                return gLastBytesPrSec;
            }

            // calc time difrance in secs
            MyTime = gEndSample.SampleTime - gStartSample.SampleTime;
            SampleTime = (int)MyTime.TotalSeconds;

            // check for error
            // A start at zero bytes is where every download begins
            if (gEndSample.Sample == 0 || SampleTime == 0)
            {
                return gLastBytesPrSec;
            }

            // calulate new value
            ReturnValue = (gEndSample.Sample - gStartSample.Sample) / SampleTime;

            ClearSampleList();

            gLastBytesPrSec = ReturnValue;

            gUpdateTimeLeft = true;

            // calveulte new AVR speed
            gAvrSpeedCalculation = (gBestSampleTime * gAvrSpeedCalculation + ReturnValue);
            gAvrSpeedCalculation /= (gBestSampleTime + 1);

            return gLastBytesPrSec;
        }

        /// <summary>
        /// Return the bytes pr. sek, avaraged over a longe periode of time.
        /// </summary>
        /// <returns></returns>
        public long GetAvrBytesPrSec()
        {
            TimeSpan MyTime;
            int SampleTime;

            // calc time difrance in secs
            MyTime = gEndSample.SampleTime - gStartSample.SampleTime;
            SampleTime = (int)MyTime.TotalSeconds;

            // check for error
            if ((SampleTime == 0) || (SampleTime <= gMinSampleTime))
            {
                return gAvrSpeedCalculation;
            }
            return gAvrSpeedCalculation;
        }

        /// <summary>
        /// Get the time-span on how long time it will take to complete the download
        /// </summary>
        /// <param name="BytesLeft"></param>
        /// <returns></returns>
        public TimeSpan GetTimeLeft(long BytesLeft)
        {
            long BytesPrSec;

            BytesPrSec = GetBytesPrSec();

            if (BytesPrSec == 0)
            {
                return new TimeSpan(0, 0, 0);
            }

            if (gUpdateTimeLeft)
            {                
                int SecoundsAvarage;

                SecoundsAvarage = Convert.ToInt32(BytesLeft/BytesPrSec);

                if (SecoundsAvarage == 0)
                {
                    return new TimeSpan(0, 0, 0);
                }

                if (gLastSecoundsSample != 0)
                {
                    gLastSecoundsSample = 0;
                    gLastSecoundsSample += SecoundsAvarage;
                    gLastSecoundsSample /= 1;
                }
                else
                {
                    gLastSecoundsSample = SecoundsAvarage;
                }

                gTempTimeSpan = new TimeSpan(0, 0, gLastSecoundsSample);
            }
            else
            {                
                gTempTimeSpan = DateTime.Now - gLastTimeLeftGotten;
                gLastSecoundsSample -= (int)gTempTimeSpan.TotalSeconds;
                gTempTimeSpan = new TimeSpan(0, 0, gLastSecoundsSample);
            }

            gUpdateTimeLeft = false;
            gLastTimeLeftGotten = DateTime.Now;

            return gTempTimeSpan;
        }

        private struct SampleInfo
        {
            public long Sample;
            public DateTime SampleTime;
            public bool SampleAdded;
        }
    }
}
