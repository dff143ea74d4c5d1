/*
 * Stand-in for the part of the media player's interop assembly that is outside code and can't be
 * had here: the event interfaces that the sink helpers in src/WMPLib implement, the delegates
 * they invoke (each with the signature its helper calls it with) and the enums the player uses.
 * Declarations only.
 */
using System;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    /// <summary>
    /// WMPPlaylistChangeEventType declares no members in this stub. The real interop enum names
    /// each kind of playlist change, so no named value of it can be written here.
    /// </summary>
    public enum WMPPlaylistChangeEventType
    {
    }

    /// <summary>
    /// Only the two methods that the player stub calls through its sink are declared here. The real
    /// player event interface declares many more events, such as the mouse, key and media events
    /// whose delegates follow.
    /// </summary>
    public interface _WMPOCXEvents
    {
        void PlayStateChange(int param0);
        void Buffering(bool param0);
    }

    /// <summary>
    /// These interfaces are empty in this stub, whereas their real counterparts declare events,
    /// methods or properties, so a sink helper that implements one here has no member it must
    /// provide.
    /// </summary>
    public interface _WMPCoreEvents { }
    public interface IWMPCustomSliderCtrlEvents { }
    public interface IWMPRegionalButtonEvents { }
    public interface IWMPExternal { }
    public interface IWMPExternalColors { }
    public interface IWMPDownloadManager { }
    public interface IWMPAutoMenuCtrl { }
    public interface WMPAutoMenuCtrl : IWMPAutoMenuCtrl { }


    public delegate void IWMPRegionalButtonEvents_onblurEventHandler();
    public delegate void IWMPRegionalButtonEvents_onclickEventHandler();
    public delegate void IWMPRegionalButtonEvents_ondblclickEventHandler();
    public delegate void IWMPRegionalButtonEvents_onfocusEventHandler();
    public delegate void IWMPRegionalButtonEvents_onkeydownEventHandler();
    public delegate void IWMPRegionalButtonEvents_onkeypressEventHandler();
    public delegate void IWMPRegionalButtonEvents_onkeyupEventHandler();
    public delegate void IWMPRegionalButtonEvents_onmousedownEventHandler();
    public delegate void IWMPRegionalButtonEvents_onmousemoveEventHandler();
    public delegate void IWMPRegionalButtonEvents_onmouseoutEventHandler();
    public delegate void IWMPRegionalButtonEvents_onmouseoverEventHandler();
    public delegate void IWMPRegionalButtonEvents_onmouseupEventHandler();

    public delegate void IWMPCustomSliderCtrlEvents_ondragbeginEventHandler();
    public delegate void IWMPCustomSliderCtrlEvents_ondragendEventHandler();
    public delegate void IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler();

    public delegate void _WMPCoreEvents_AudioLanguageChangeEventHandler(int param0);
    public delegate void _WMPCoreEvents_BufferingEventHandler(bool param0);
    public delegate void _WMPCoreEvents_CdromMediaChangeEventHandler(int param0);
    public delegate void _WMPCoreEvents_CurrentItemChangeEventHandler(object param0);
    public delegate void _WMPCoreEvents_CurrentMediaItemAvailableEventHandler(string param0);
    public delegate void _WMPCoreEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType param0);
    public delegate void _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler(string param0);
    public delegate void _WMPCoreEvents_DisconnectEventHandler(int param0);
    public delegate void _WMPCoreEvents_DomainChangeEventHandler(string param0);
    public delegate void _WMPCoreEvents_DurationUnitChangeEventHandler(int param0);
    public delegate void _WMPCoreEvents_EndOfStreamEventHandler(int param0);
    public delegate void _WMPCoreEvents_ErrorEventHandler();
    public delegate void _WMPCoreEvents_MarkerHitEventHandler(int param0);
    public delegate void _WMPCoreEvents_MediaChangeEventHandler(object param0);
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler(string param0, string param1);
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler(string param0, string param1, string param2);
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler(string param0, string param1);
    public delegate void _WMPCoreEvents_MediaCollectionChangeEventHandler();
    public delegate void _WMPCoreEvents_MediaErrorEventHandler(object param0);
    public delegate void _WMPCoreEvents_ModeChangeEventHandler(string param0, bool param1);
    public delegate void _WMPCoreEvents_NewStreamEventHandler();
    public delegate void _WMPCoreEvents_OpenPlaylistSwitchEventHandler(object param0);
    public delegate void _WMPCoreEvents_OpenStateChangeEventHandler(int param0);
    public delegate void _WMPCoreEvents_PlayStateChangeEventHandler(int param0);
    public delegate void _WMPCoreEvents_PlaylistChangeEventHandler(object param0, WMPPlaylistChangeEventType param1);
    public delegate void _WMPCoreEvents_PlaylistCollectionChangeEventHandler();
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler(string param0);
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler(string param0);
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler(string param0, bool param1);
    public delegate void _WMPCoreEvents_PositionChangeEventHandler(double param0, double param1);
    public delegate void _WMPCoreEvents_ScriptCommandEventHandler(string param0, string param1);
    public delegate void _WMPCoreEvents_StatusChangeEventHandler();
    public delegate void _WMPCoreEvents_WarningEventHandler(int param0, int param1, string param2);


    public delegate void _WMPOCXEvents_AudioLanguageChangeEventHandler(int param0);
    public delegate void _WMPOCXEvents_BufferingEventHandler(bool param0);
    public delegate void _WMPOCXEvents_CdromMediaChangeEventHandler(int param0);
    public delegate void _WMPOCXEvents_ClickEventHandler(short param0, short param1, int param2, int param3);
    public delegate void _WMPOCXEvents_CurrentItemChangeEventHandler(object param0);
    public delegate void _WMPOCXEvents_CurrentMediaItemAvailableEventHandler(string param0);
    public delegate void _WMPOCXEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType param0);
    public delegate void _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler(string param0);
    public delegate void _WMPOCXEvents_DisconnectEventHandler(int param0);
    public delegate void _WMPOCXEvents_DomainChangeEventHandler(string param0);
    public delegate void _WMPOCXEvents_DoubleClickEventHandler(short param0, short param1, int param2, int param3);
    public delegate void _WMPOCXEvents_DurationUnitChangeEventHandler(int param0);
    public delegate void _WMPOCXEvents_EndOfStreamEventHandler(int param0);
    public delegate void _WMPOCXEvents_ErrorEventHandler();
    public delegate void _WMPOCXEvents_KeyDownEventHandler(short param0, short param1);
    public delegate void _WMPOCXEvents_KeyPressEventHandler(short param0);
    public delegate void _WMPOCXEvents_KeyUpEventHandler(short param0, short param1);
    public delegate void _WMPOCXEvents_MarkerHitEventHandler(int param0);
    public delegate void _WMPOCXEvents_MediaChangeEventHandler(object param0);
    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler(string param0, string param1);
    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler(string param0, string param1, string param2);
    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler(string param0, string param1);
    public delegate void _WMPOCXEvents_MediaCollectionChangeEventHandler();
    public delegate void _WMPOCXEvents_MediaErrorEventHandler(object param0);
    public delegate void _WMPOCXEvents_ModeChangeEventHandler(string param0, bool param1);
    public delegate void _WMPOCXEvents_MouseDownEventHandler(short param0, short param1, int param2, int param3);
    public delegate void _WMPOCXEvents_MouseMoveEventHandler(short param0, short param1, int param2, int param3);
    public delegate void _WMPOCXEvents_MouseUpEventHandler(short param0, short param1, int param2, int param3);
    public delegate void _WMPOCXEvents_NewStreamEventHandler();
    public delegate void _WMPOCXEvents_OpenPlaylistSwitchEventHandler(object param0);
    public delegate void _WMPOCXEvents_OpenStateChangeEventHandler(int param0);
    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int param0);
    public delegate void _WMPOCXEvents_PlayerDockedStateChangeEventHandler();
    public delegate void _WMPOCXEvents_PlayerReconnectEventHandler();
    public delegate void _WMPOCXEvents_PlaylistChangeEventHandler(object param0, WMPPlaylistChangeEventType param1);
    public delegate void _WMPOCXEvents_PlaylistCollectionChangeEventHandler();
    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler(string param0);
    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler(string param0);
    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler(string param0, bool param1);
    public delegate void _WMPOCXEvents_PositionChangeEventHandler(double param0, double param1);
    public delegate void _WMPOCXEvents_ScriptCommandEventHandler(string param0, string param1);
    public delegate void _WMPOCXEvents_StatusChangeEventHandler();
    public delegate void _WMPOCXEvents_SwitchedToControlEventHandler();
    public delegate void _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler();
    public delegate void _WMPOCXEvents_WarningEventHandler(int param0, int param1, string param2);
}
