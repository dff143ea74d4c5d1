/*
 * Shared enums and structs for the DataTransfer layer; classes such as SubmitError inherit from
 * Constants so they can use these types without qualification. stErrorDetail pairs one
 * eErrorDetails value with free text and is what a client's error callback receives.
 */
namespace DataTransfer
{
    public class Constants
    {
        public Constants()
        {
        }

        #region Enums
        public enum eConnectionState
        {
            Error,
            Disconnected,
            FullyConnected,
            NotConnected,
            SettingUpEncryption,
            TryingToConnect
        }

        public enum eEncryptionStatus
        {
            NotSetup,
            UsingAsync,
            UsingSymmetric,
            NoEncryption
        }

        /// <summary>
        /// Explicitly int-backed, with values counting up from 0 in declaration order, so
        /// UnknownError is 0 and ConnectionRefused is 10.
        /// </summary>
        public enum eErrorDetails :int
        {
            UnknownError,
            MessageError,
            ConnectionClosed,
            NotAllCallbacksSetup,
            TimeOut,
            ClientToSlow,
            PortAlreadyInUse,
            NicIndexNotValid,
            NotValidClientID,
            ClientIdleToLong,
            ConnectionRefused,
            ProtocolError,
            FailedToSendData,
            FailedToStartListen,
            SendingDataFailed,
        }



        #endregion

        #region Structures

        public struct stErrorDetail
        {
            public eErrorDetails Details;
            public string ExtraInformation;
        }

        public struct stTrafficStats
        {
            public long RealDataSent;
            public long RealDataReceived;
            public long DataSent;
            public long DataReceived;
        }
        #endregion
    }
}
