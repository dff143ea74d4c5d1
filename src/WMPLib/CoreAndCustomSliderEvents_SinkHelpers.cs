/*
 * Two sealed receiver classes take notifications from the embedded media player control and pass
 * them on to handlers. One handles the custom slider (position change, drag begin and drag end),
 * and the other handles core playback, buffering, errors, playlists and the media collection. Each
 * interface method checks its matching public delegate field and, when a handler is attached,
 * calls it with the arguments exactly as received; otherwise the call does nothing and returns.
 * Handlers are attached by assigning these fields after construction, and nothing in either class
 * connects a helper to the control or reads its cookie field.
 */
namespace WMPLib
{
    /// <summary>
    /// ClassInterfaceType.None stops .NET from generating a class interface, so COM callers reach
    /// this object only through IWMPCustomSliderCtrlEvents, the interface it implements.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IWMPCustomSliderCtrlEvents_SinkHelper : IWMPCustomSliderCtrlEvents
    {
        /// <summary>
        /// Handler run by onpositionchange; while it is null, slider position notifications are
        /// dropped. Because it is a delegate field, several handlers can be chained with += and all
        /// run in order on each call.
        /// </summary>
        public IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler m_onpositionchangeDelegate;

        /// <summary>
        /// Handler run by ondragend; it is null until code holding the helper assigns it.
        /// </summary>
        public IWMPCustomSliderCtrlEvents_ondragendEventHandler m_ondragendDelegate;

        /// <summary>
        /// Handler run by ondragbegin; a drag produces this call first and ondragend later, each
        /// forwarded separately.
        /// </summary>
        public IWMPCustomSliderCtrlEvents_ondragbeginEventHandler m_ondragbeginDelegate;

        /// <summary>
        /// Integer that the constructor sets to zero; no member of this class reads or changes it,
        /// so its meaning depends on the code that holds the helper.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Takes no arguments and returns nothing, so the handler learns only that the position
        /// moved. Any exception thrown by the handler propagates out of this method.
        /// </summary>
        public void onpositionchange()
        {
            if (m_onpositionchangeDelegate != null) 
                m_onpositionchangeDelegate();
        }

        /// <summary>
        /// Forwards the end of a slider drag with no data attached.
        /// </summary>
        public void ondragend()
        {
            if (m_ondragendDelegate != null) 
                m_ondragendDelegate();
        }

        /// <summary>
        /// Forwards the start of a slider drag with no data attached.
        /// </summary>
        public void ondragbegin()
        {
            if (m_ondragbeginDelegate != null) 
                m_ondragbeginDelegate();
        }

        /// <summary>
        /// Internal, so only code in the same assembly can create a helper. The explicit
        /// assignments repeat the language defaults, so a new helper has no handlers attached and a
        /// cookie of zero.
        /// </summary>
        internal IWMPCustomSliderCtrlEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_onpositionchangeDelegate = null;
            this.m_ondragendDelegate = null;
            this.m_ondragbeginDelegate = null;
        }
    }

    /// <summary>
    /// Same interop setting as the slider helper: COM callers see this object only through
    /// _WMPCoreEvents.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _WMPCoreEvents_SinkHelper : _WMPCoreEvents
    {
        /// <summary>
        /// Each delegate field below is paired with the interface method of the same name further
        /// down, which is the only place that reads it. A null field means that notification is
        /// ignored.
        /// </summary>
        public _WMPCoreEvents_DomainChangeEventHandler m_DomainChangeDelegate;

        public _WMPCoreEvents_OpenPlaylistSwitchEventHandler m_OpenPlaylistSwitchDelegate;

        /// <summary>
        /// Receives the error payload as a plain object; it is passed on without a cast or a check.
        /// </summary>
        public _WMPCoreEvents_MediaErrorEventHandler m_MediaErrorDelegate;

        public _WMPCoreEvents_ModeChangeEventHandler m_ModeChangeDelegate;

        public _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler m_PlaylistCollectionPlaylistSetAsDeletedDelegate;

        public _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler m_PlaylistCollectionPlaylistRemovedDelegate;

        public _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler m_PlaylistCollectionPlaylistAddedDelegate;

        public _WMPCoreEvents_PlaylistCollectionChangeEventHandler m_PlaylistCollectionChangeDelegate;

        public _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler m_MediaCollectionAttributeStringChangedDelegate;

        public _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler m_MediaCollectionAttributeStringRemovedDelegate;

        public _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler m_MediaCollectionAttributeStringAddedDelegate;

        public _WMPCoreEvents_MediaCollectionChangeEventHandler m_MediaCollectionChangeDelegate;

        public _WMPCoreEvents_CurrentItemChangeEventHandler m_CurrentItemChangeDelegate;

        public _WMPCoreEvents_CurrentMediaItemAvailableEventHandler m_CurrentMediaItemAvailableDelegate;

        public _WMPCoreEvents_MediaChangeEventHandler m_MediaChangeDelegate;

        public _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler m_CurrentPlaylistItemAvailableDelegate;

        public _WMPCoreEvents_CurrentPlaylistChangeEventHandler m_CurrentPlaylistChangeDelegate;

        public _WMPCoreEvents_PlaylistChangeEventHandler m_PlaylistChangeDelegate;

        public _WMPCoreEvents_CdromMediaChangeEventHandler m_CdromMediaChangeDelegate;

        public _WMPCoreEvents_DurationUnitChangeEventHandler m_DurationUnitChangeDelegate;

        public _WMPCoreEvents_MarkerHitEventHandler m_MarkerHitDelegate;

        /// <summary>
        /// Receives the two double values of a position change, in the order the control supplies
        /// them.
        /// </summary>
        public _WMPCoreEvents_PositionChangeEventHandler m_PositionChangeDelegate;

        public _WMPCoreEvents_EndOfStreamEventHandler m_EndOfStreamDelegate;

        public _WMPCoreEvents_WarningEventHandler m_WarningDelegate;

        public _WMPCoreEvents_ErrorEventHandler m_ErrorDelegate;

        /// <summary>
        /// Receives the single bool that the control passes with each buffering notification.
        /// </summary>
        public _WMPCoreEvents_BufferingEventHandler m_BufferingDelegate;

        public _WMPCoreEvents_DisconnectEventHandler m_DisconnectDelegate;

        public _WMPCoreEvents_NewStreamEventHandler m_NewStreamDelegate;

        public _WMPCoreEvents_ScriptCommandEventHandler m_ScriptCommandDelegate;

        public _WMPCoreEvents_StatusChangeEventHandler m_StatusChangeDelegate;

        public _WMPCoreEvents_AudioLanguageChangeEventHandler m_AudioLanguageChangeDelegate;

        /// <summary>
        /// Receives the play state as a raw int, not an enum, so handlers must interpret the number
        /// themselves.
        /// </summary>
        public _WMPCoreEvents_PlayStateChangeEventHandler m_PlayStateChangeDelegate;

        public _WMPCoreEvents_OpenStateChangeEventHandler m_OpenStateChangeDelegate;

        /// <summary>
        /// Starts at zero in the constructor; nothing in this class reads or writes it afterwards.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the string through untouched; a null or empty value reaches the handler
        /// unchanged.
        /// </summary>
        public void DomainChange(string param0)
        {
            if (m_DomainChangeDelegate != null) 
                m_DomainChangeDelegate(param0);
        }

        public void OpenPlaylistSwitch(object param0)
        {
            if (m_OpenPlaylistSwitchDelegate != null) 
                m_OpenPlaylistSwitchDelegate(param0);
        }

        public void MediaError(object param0)
        {
            if (m_MediaErrorDelegate != null) 
                m_MediaErrorDelegate(param0);
        }

        /// <summary>
        /// Keeps argument order: the string first, then the bool.
        /// </summary>
        public void ModeChange(string param0, bool param1)
        {
            if (m_ModeChangeDelegate != null) 
                m_ModeChangeDelegate(param0, param1);
        }

        public void PlaylistCollectionPlaylistSetAsDeleted(string param0, bool param1)
        {
            if (m_PlaylistCollectionPlaylistSetAsDeletedDelegate != null) 
                m_PlaylistCollectionPlaylistSetAsDeletedDelegate(param0, param1);
        }

        public void PlaylistCollectionPlaylistRemoved(string param0)
        {
            if (m_PlaylistCollectionPlaylistRemovedDelegate != null) 
                m_PlaylistCollectionPlaylistRemovedDelegate(param0);
        }

        public void PlaylistCollectionPlaylistAdded(string param0)
        {
            if (m_PlaylistCollectionPlaylistAddedDelegate != null) 
                m_PlaylistCollectionPlaylistAddedDelegate(param0);
        }

        public void PlaylistCollectionChange()
        {
            if (m_PlaylistCollectionChangeDelegate != null) 
                m_PlaylistCollectionChangeDelegate();
        }

        /// <summary>
        /// Forwards three strings in the order received; no validation or trimming is done.
        /// </summary>
        public void MediaCollectionAttributeStringChanged(string param0, string param1, string param2)
        {
            if (m_MediaCollectionAttributeStringChangedDelegate != null) 
                m_MediaCollectionAttributeStringChangedDelegate(param0, param1, param2);
        }

        public void MediaCollectionAttributeStringRemoved(string param0, string param1)
        {
            if (m_MediaCollectionAttributeStringRemovedDelegate != null) 
                m_MediaCollectionAttributeStringRemovedDelegate(param0, param1);
        }

        public void MediaCollectionAttributeStringAdded(string param0, string param1)
        {
            if (m_MediaCollectionAttributeStringAddedDelegate != null) 
                m_MediaCollectionAttributeStringAddedDelegate(param0, param1);
        }

        public void MediaCollectionChange()
        {
            if (m_MediaCollectionChangeDelegate != null) 
                m_MediaCollectionChangeDelegate();
        }

        public void CurrentItemChange(object param0)
        {
            if (m_CurrentItemChangeDelegate != null) 
                m_CurrentItemChangeDelegate(param0);
        }

        public void CurrentMediaItemAvailable(string param0)
        {
            if (m_CurrentMediaItemAvailableDelegate != null) 
                m_CurrentMediaItemAvailableDelegate(param0);
        }

        public void MediaChange(object param0)
        {
            if (m_MediaChangeDelegate != null) 
                m_MediaChangeDelegate(param0);
        }

        public void CurrentPlaylistItemAvailable(string param0)
        {
            if (m_CurrentPlaylistItemAvailableDelegate != null) 
                m_CurrentPlaylistItemAvailableDelegate(param0);
        }

        /// <summary>
        /// The event type is already the library's WMPPlaylistChangeEventType enum, so it is passed
        /// on without conversion.
        /// </summary>
        public void CurrentPlaylistChange(WMPPlaylistChangeEventType param0)
        {
            if (m_CurrentPlaylistChangeDelegate != null) 
                m_CurrentPlaylistChangeDelegate(param0);
        }

        /// <summary>
        /// Forwards the playlist object together with the change type, keeping their order.
        /// </summary>
        public void PlaylistChange(object param0, WMPPlaylistChangeEventType param1)
        {
            if (m_PlaylistChangeDelegate != null) 
                m_PlaylistChangeDelegate(param0, param1);
        }

        public void CdromMediaChange(int param0)
        {
            if (m_CdromMediaChangeDelegate != null) 
                m_CdromMediaChangeDelegate(param0);
        }

        public void DurationUnitChange(int param0)
        {
            if (m_DurationUnitChangeDelegate != null) 
                m_DurationUnitChangeDelegate(param0);
        }

        public void MarkerHit(int param0)
        {
            if (m_MarkerHitDelegate != null) 
                m_MarkerHitDelegate(param0);
        }

        public void PositionChange(double param0, double param1)
        {
            if (m_PositionChangeDelegate != null) 
                m_PositionChangeDelegate(param0, param1);
        }

        public void EndOfStream(int param0)
        {
            if (m_EndOfStreamDelegate != null) 
                m_EndOfStreamDelegate(param0);
        }

        /// <summary>
        /// Passes two ints and a string straight through; this helper does not interpret the
        /// warning codes.
        /// </summary>
        public void Warning(int param0, int param1, string param2)
        {
            if (m_WarningDelegate != null) 
                m_WarningDelegate(param0, param1, param2);
        }

        /// <summary>
        /// Carries no arguments, so the handler gets no error details from this call itself.
        /// </summary>
        public void Error()
        {
            if (m_ErrorDelegate != null) 
                m_ErrorDelegate();
        }

        /// <summary>
        /// Forwards the bool unchanged; the same handler receives every buffering notification,
        /// with only this value to tell them apart.
        /// </summary>
        public void Buffering(bool param0)
        {
            if (m_BufferingDelegate != null) 
                m_BufferingDelegate(param0);
        }

        /// <summary>
        /// Passes the int given with a disconnect notification straight through to the handler.
        /// </summary>
        public void Disconnect(int param0)
        {
            if (m_DisconnectDelegate != null) 
                m_DisconnectDelegate(param0);
        }

        public void NewStream()
        {
            if (m_NewStreamDelegate != null) 
                m_NewStreamDelegate();
        }

        /// <summary>
        /// Forwards both strings unchanged and in order; the helper neither parses nor acts on the
        /// command.
        /// </summary>
        public void ScriptCommand(string param0, string param1)
        {
            if (m_ScriptCommandDelegate != null) 
                m_ScriptCommandDelegate(param0, param1);
        }

        public void StatusChange()
        {
            if (m_StatusChangeDelegate != null) 
                m_StatusChangeDelegate();
        }

        public void AudioLanguageChange(int param0)
        {
            if (m_AudioLanguageChangeDelegate != null)
                m_AudioLanguageChangeDelegate(param0);
        }

        /// <summary>
        /// Forwards the raw int play state; handlers that switch on it see exactly what the control
        /// sent.
        /// </summary>
        public void PlayStateChange(int param0)
        {
            if (m_PlayStateChangeDelegate != null) 
                m_PlayStateChangeDelegate(param0);
        }

        /// <summary>
        /// Like PlayStateChange, the open state arrives and is forwarded as a plain int.
        /// </summary>
        public void OpenStateChange(int param0)
        {
            if (m_OpenStateChangeDelegate != null) 
                m_OpenStateChangeDelegate(param0);
        }

        /// <summary>
        /// Internal constructor; the assignments match the defaults, so every notification is
        /// ignored until a handler field is set.
        /// </summary>
        internal _WMPCoreEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_DomainChangeDelegate = null;
            this.m_OpenPlaylistSwitchDelegate = null;
            this.m_MediaErrorDelegate = null;
            this.m_ModeChangeDelegate = null;
            this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate = null;
            this.m_PlaylistCollectionPlaylistRemovedDelegate = null;
            this.m_PlaylistCollectionPlaylistAddedDelegate = null;
            this.m_PlaylistCollectionChangeDelegate = null;
            this.m_MediaCollectionAttributeStringChangedDelegate = null;
            this.m_MediaCollectionAttributeStringRemovedDelegate = null;
            this.m_MediaCollectionAttributeStringAddedDelegate = null;
            this.m_MediaCollectionChangeDelegate = null;
            this.m_CurrentItemChangeDelegate = null;
            this.m_CurrentMediaItemAvailableDelegate = null;
            this.m_MediaChangeDelegate = null;
            this.m_CurrentPlaylistItemAvailableDelegate = null;
            this.m_CurrentPlaylistChangeDelegate = null;
            this.m_PlaylistChangeDelegate = null;
            this.m_CdromMediaChangeDelegate = null;
            this.m_DurationUnitChangeDelegate = null;
            this.m_MarkerHitDelegate = null;
            this.m_PositionChangeDelegate = null;
            this.m_EndOfStreamDelegate = null;
            this.m_WarningDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_BufferingDelegate = null;
            this.m_DisconnectDelegate = null;
            this.m_NewStreamDelegate = null;
            this.m_ScriptCommandDelegate = null;
            this.m_StatusChangeDelegate = null;
            this.m_AudioLanguageChangeDelegate = null;
            this.m_PlayStateChangeDelegate = null;
            this.m_OpenStateChangeDelegate = null;
        }
    }
}
