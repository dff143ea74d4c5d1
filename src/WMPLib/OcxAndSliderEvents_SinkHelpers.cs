/*
 * Two sink classes receive notifications from the embedded media player: one for the slider
 * control's position and drag events, and one for the player control's playback, playlist, input
 * and state events. Each notification arrives as a call to an interface method. That method checks
 * the one public delegate field that matches it and, if the field is set, invokes it with the
 * arguments unchanged; if the field is null, the call does nothing. The delegate fields are
 * written from outside the class and are the only state that matters for delivery, so a handler
 * takes effect from the next notification after it is stored. Each sink also holds an integer
 * cookie that starts at zero.
 */
using System.Runtime.InteropServices;

namespace WMPLib
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is exposed to COM, so a COM caller reaches
    /// this object only through IWMPSliderCtrlEvents. The three methods below are that interface's
    /// implementation and are called by that caller, not by application code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IWMPSliderCtrlEvents_SinkHelper : IWMPSliderCtrlEvents
    {
        /// <summary>
        /// Public integer slot that this class sets to zero and never reads; code that registers
        /// the sink can keep its own value here.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// One delegate per slider notification. Each field is public and writable, so registering
        /// means assigning or combining a handler into it, and setting it back to null stops
        /// delivery of that notification only.
        /// </summary>
        public IWMPSliderCtrlEvents_onpositionchangeEventHandler m_onpositionchangeDelegate;
        public IWMPSliderCtrlEvents_ondragendEventHandler m_ondragendDelegate;
        public IWMPSliderCtrlEvents_ondragbeginEventHandler m_ondragbeginDelegate;

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. Every delegate starts null,
        /// which means a new sink ignores all notifications until a handler is assigned.
        /// </summary>
        internal IWMPSliderCtrlEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_onpositionchangeDelegate = null;
            this.m_ondragendDelegate = null;
            this.m_ondragbeginDelegate = null;
        }

        /// <summary>
        /// No argument is passed on. If the field holds a combined delegate, each handler runs in
        /// turn, and an exception from one skips the remaining handlers and propagates out of this
        /// method to its caller.
        /// </summary>
        public void onpositionchange()
        {
            if (m_onpositionchangeDelegate != null) {
                this.m_onpositionchangeDelegate();
            }
        }

        /// <summary>
        /// Drag end and drag begin are checked independently, so a handler set only on
        /// m_ondragbeginDelegate gets no matching end call unless m_ondragendDelegate is also set.
        /// </summary>
        public void ondragend()
        {
            if (m_ondragendDelegate != null) {
                this.m_ondragendDelegate();
            }
        }

        public void ondragbegin()
        {
            if (m_ondragbeginDelegate != null) {
                this.m_ondragbeginDelegate();
            }
        }

    }

    /// <summary>
    /// Same check-then-invoke pattern as the slider sink, widened to the player control's event
    /// interface: one method and one delegate field per notification. ClassInterfaceType.None again
    /// limits COM callers to _WMPOCXEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _WMPOCXEvents_SinkHelper : _WMPOCXEvents
    {
        /// <summary>
        /// Integer slot set to zero in the constructor and not read anywhere in this class.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Delegate fields are grouped roughly as the methods are: mouse and keyboard input, player
        /// and mode switches, playlist and media collection changes, position and stream events,
        /// then play and open state. Each field is independent, so setting one changes no other
        /// notification's delivery.
        /// </summary>
        public _WMPOCXEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _WMPOCXEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _WMPOCXEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _WMPOCXEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _WMPOCXEvents_KeyPressEventHandler m_KeyPressDelegate;
        public _WMPOCXEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _WMPOCXEvents_DoubleClickEventHandler m_DoubleClickDelegate;
        public _WMPOCXEvents_ClickEventHandler m_ClickDelegate;
        public _WMPOCXEvents_PlayerReconnectEventHandler m_PlayerReconnectDelegate;
        public _WMPOCXEvents_PlayerDockedStateChangeEventHandler m_PlayerDockedStateChangeDelegate;
        public _WMPOCXEvents_SwitchedToControlEventHandler m_SwitchedToControlDelegate;
        public _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler m_SwitchedToPlayerApplicationDelegate;
        public _WMPOCXEvents_DomainChangeEventHandler m_DomainChangeDelegate;
        public _WMPOCXEvents_OpenPlaylistSwitchEventHandler m_OpenPlaylistSwitchDelegate;
        public _WMPOCXEvents_MediaErrorEventHandler m_MediaErrorDelegate;
        public _WMPOCXEvents_ModeChangeEventHandler m_ModeChangeDelegate;
        public _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler m_PlaylistCollectionPlaylistSetAsDeletedDelegate;
        public _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler m_PlaylistCollectionPlaylistRemovedDelegate;
        public _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler m_PlaylistCollectionPlaylistAddedDelegate;
        public _WMPOCXEvents_PlaylistCollectionChangeEventHandler m_PlaylistCollectionChangeDelegate;
        public _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler m_MediaCollectionAttributeStringChangedDelegate;
        public _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler m_MediaCollectionAttributeStringRemovedDelegate;
        public _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler m_MediaCollectionAttributeStringAddedDelegate;
        public _WMPOCXEvents_MediaCollectionChangeEventHandler m_MediaCollectionChangeDelegate;
        public _WMPOCXEvents_CurrentItemChangeEventHandler m_CurrentItemChangeDelegate;
        public _WMPOCXEvents_CurrentMediaItemAvailableEventHandler m_CurrentMediaItemAvailableDelegate;
        public _WMPOCXEvents_MediaChangeEventHandler m_MediaChangeDelegate;
        public _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler m_CurrentPlaylistItemAvailableDelegate;
        public _WMPOCXEvents_CurrentPlaylistChangeEventHandler m_CurrentPlaylistChangeDelegate;
        public _WMPOCXEvents_PlaylistChangeEventHandler m_PlaylistChangeDelegate;
        public _WMPOCXEvents_CdromMediaChangeEventHandler m_CdromMediaChangeDelegate;
        public _WMPOCXEvents_DurationUnitChangeEventHandler m_DurationUnitChangeDelegate;
        public _WMPOCXEvents_MarkerHitEventHandler m_MarkerHitDelegate;
        public _WMPOCXEvents_PositionChangeEventHandler m_PositionChangeDelegate;
        public _WMPOCXEvents_EndOfStreamEventHandler m_EndOfStreamDelegate;
        public _WMPOCXEvents_WarningEventHandler m_WarningDelegate;
        public _WMPOCXEvents_ErrorEventHandler m_ErrorDelegate;
        public _WMPOCXEvents_BufferingEventHandler m_BufferingDelegate;
        public _WMPOCXEvents_DisconnectEventHandler m_DisconnectDelegate;
        public _WMPOCXEvents_NewStreamEventHandler m_NewStreamDelegate;
        public _WMPOCXEvents_ScriptCommandEventHandler m_ScriptCommandDelegate;
        public _WMPOCXEvents_StatusChangeEventHandler m_StatusChangeDelegate;
        public _WMPOCXEvents_AudioLanguageChangeEventHandler m_AudioLanguageChangeDelegate;
        public _WMPOCXEvents_PlayStateChangeEventHandler m_PlayStateChangeDelegate;
        public _WMPOCXEvents_OpenStateChangeEventHandler m_OpenStateChangeDelegate;

        /// <summary>
        /// Each field is reset explicitly to the same value the runtime would give it anyway, so
        /// the sink stays inert until handlers are stored.
        /// </summary>
        internal _WMPOCXEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_MouseUpDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_KeyUpDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_DoubleClickDelegate = null;
            this.m_ClickDelegate = null;
            this.m_PlayerReconnectDelegate = null;
            this.m_PlayerDockedStateChangeDelegate = null;
            this.m_SwitchedToControlDelegate = null;
            this.m_SwitchedToPlayerApplicationDelegate = null;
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

        /// <summary>
        /// Mouse notifications pass two short values and two int values in the order received, with
        /// no conversion to Windows Forms mouse types; the handler must interpret them itself.
        /// </summary>
        public void MouseUp(short param0, short param1, int param2, int param3)
        {
            if (m_MouseUpDelegate != null) {
                this.m_MouseUpDelegate(param0, param1, param2, param3);
            }
        }

        public void MouseMove(short param0, short param1, int param2, int param3)
        {
            if (m_MouseMoveDelegate != null) {
                this.m_MouseMoveDelegate(param0, param1, param2, param3);
            }
        }

        public void MouseDown(short param0, short param1, int param2, int param3)
        {
            if (m_MouseDownDelegate != null) {
                this.m_MouseDownDelegate(param0, param1, param2, param3);
            }
        }

        /// <summary>
        /// KeyUp and KeyDown carry two short values each, while KeyPress carries only one. All of
        /// them are forwarded unchanged.
        /// </summary>
        public void KeyUp(short param0, short param1)
        {
            if (m_KeyUpDelegate != null) {
                this.m_KeyUpDelegate(param0, param1);
            }
        }

        public void KeyPress(short param0)
        {
            if (m_KeyPressDelegate != null) {
                this.m_KeyPressDelegate(param0);
            }
        }

        public void KeyDown(short param0, short param1)
        {
            if (m_KeyDownDelegate != null) {
                this.m_KeyDownDelegate(param0, param1);
            }
        }

        /// <summary>
        /// Click and DoubleClick have the same four-value shape as the mouse notifications above
        /// and are forwarded the same way.
        /// </summary>
        public void DoubleClick(short param0, short param1, int param2, int param3)
        {
            if (m_DoubleClickDelegate != null) {
                this.m_DoubleClickDelegate(param0, param1, param2, param3);
            }
        }

        public void Click(short param0, short param1, int param2, int param3)
        {
            if (m_ClickDelegate != null) {
                this.m_ClickDelegate(param0, param1, param2, param3);
            }
        }

        /// <summary>
        /// The four player-switch notifications from here on carry no arguments, so a handler can
        /// react only to the fact that the event occurred.
        /// </summary>
        public void PlayerReconnect()
        {
            if (m_PlayerReconnectDelegate != null) {
                this.m_PlayerReconnectDelegate();
            }
        }

        public void PlayerDockedStateChange()
        {
            if (m_PlayerDockedStateChangeDelegate != null) {
                this.m_PlayerDockedStateChangeDelegate();
            }
        }

        public void SwitchedToControl()
        {
            if (m_SwitchedToControlDelegate != null) {
                this.m_SwitchedToControlDelegate();
            }
        }

        public void SwitchedToPlayerApplication()
        {
            if (m_SwitchedToPlayerApplicationDelegate != null) {
                this.m_SwitchedToPlayerApplicationDelegate();
            }
        }

        /// <summary>
        /// String arguments, including null ones, reach the handler untouched; nothing here checks
        /// or trims them.
        /// </summary>
        public void DomainChange(string param0)
        {
            if (m_DomainChangeDelegate != null) {
                this.m_DomainChangeDelegate(param0);
            }
        }

        /// <summary>
        /// Object arguments are forwarded as received, without a cast. A handler that needs a
        /// specific type must cast the value and handle a failed cast itself.
        /// </summary>
        public void OpenPlaylistSwitch(object param0)
        {
            if (m_OpenPlaylistSwitchDelegate != null) {
                this.m_OpenPlaylistSwitchDelegate(param0);
            }
        }

        /// <summary>
        /// The handler receives the raw object for the failing media. This method does not log,
        /// retry or stop playback, so any reaction to the error happens only in the registered
        /// handler.
        /// </summary>
        public void MediaError(object param0)
        {
            if (m_MediaErrorDelegate != null) {
                this.m_MediaErrorDelegate(param0);
            }
        }

        /// <summary>
        /// The string and the bool are forwarded as a pair in the same order, so a handler's
        /// parameter order must match.
        /// </summary>
        public void ModeChange(string param0, bool param1)
        {
            if (m_ModeChangeDelegate != null) {
                this.m_ModeChangeDelegate(param0, param1);
            }
        }

        /// <summary>
        /// The playlist collection notifications forward only names and, here, a flag. None of them
        /// change any state held by the sink.
        /// </summary>
        public void PlaylistCollectionPlaylistSetAsDeleted(string param0, bool param1)
        {
            if (m_PlaylistCollectionPlaylistSetAsDeletedDelegate != null) {
                this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate(param0, param1);
            }
        }

        public void PlaylistCollectionPlaylistRemoved(string param0)
        {
            if (m_PlaylistCollectionPlaylistRemovedDelegate != null) {
                this.m_PlaylistCollectionPlaylistRemovedDelegate(param0);
            }
        }

        public void PlaylistCollectionPlaylistAdded(string param0)
        {
            if (m_PlaylistCollectionPlaylistAddedDelegate != null) {
                this.m_PlaylistCollectionPlaylistAddedDelegate(param0);
            }
        }

        public void PlaylistCollectionChange()
        {
            if (m_PlaylistCollectionChangeDelegate != null) {
                this.m_PlaylistCollectionChangeDelegate();
            }
        }

        /// <summary>
        /// Three strings are forwarded by position. Because all three share one type, a swapped
        /// order here would still type-check and would silently mismatch what handlers expect.
        /// </summary>
        public void MediaCollectionAttributeStringChanged(string param0, string param1, string param2)
        {
            if (m_MediaCollectionAttributeStringChangedDelegate != null) {
                this.m_MediaCollectionAttributeStringChangedDelegate(param0, param1, param2);
            }
        }

        public void MediaCollectionAttributeStringRemoved(string param0, string param1)
        {
            if (m_MediaCollectionAttributeStringRemovedDelegate != null) {
                this.m_MediaCollectionAttributeStringRemovedDelegate(param0, param1);
            }
        }

        public void MediaCollectionAttributeStringAdded(string param0, string param1)
        {
            if (m_MediaCollectionAttributeStringAddedDelegate != null) {
                this.m_MediaCollectionAttributeStringAddedDelegate(param0, param1);
            }
        }

        public void MediaCollectionChange()
        {
            if (m_MediaCollectionChangeDelegate != null) {
                this.m_MediaCollectionChangeDelegate();
            }
        }

        /// <summary>
        /// CurrentItemChange and MediaChange pass an object, while the two Available notifications
        /// pass a string. Handlers must be declared with the matching delegate type for each.
        /// </summary>
        public void CurrentItemChange(object param0)
        {
            if (m_CurrentItemChangeDelegate != null) {
                this.m_CurrentItemChangeDelegate(param0);
            }
        }

        public void CurrentMediaItemAvailable(string param0)
        {
            if (m_CurrentMediaItemAvailableDelegate != null) {
                this.m_CurrentMediaItemAvailableDelegate(param0);
            }
        }

        public void MediaChange(object param0)
        {
            if (m_MediaChangeDelegate != null) {
                this.m_MediaChangeDelegate(param0);
            }
        }

        public void CurrentPlaylistItemAvailable(string param0)
        {
            if (m_CurrentPlaylistItemAvailableDelegate != null) {
                this.m_CurrentPlaylistItemAvailableDelegate(param0);
            }
        }

        /// <summary>
        /// The enum value is forwarded as is. Numeric values outside the declared members are not
        /// filtered here.
        /// </summary>
        public void CurrentPlaylistChange(WMPPlaylistChangeEventType param0)
        {
            if (m_CurrentPlaylistChangeDelegate != null) {
                this.m_CurrentPlaylistChangeDelegate(param0);
            }
        }

        /// <summary>
        /// The object comes first and the change type second, in the same order the interface
        /// supplies them.
        /// </summary>
        public void PlaylistChange(object param0, WMPPlaylistChangeEventType param1)
        {
            if (m_PlaylistChangeDelegate != null) {
                this.m_PlaylistChangeDelegate(param0, param1);
            }
        }

        public void CdromMediaChange(int param0)
        {
            if (m_CdromMediaChangeDelegate != null) {
                this.m_CdromMediaChangeDelegate(param0);
            }
        }

        public void DurationUnitChange(int param0)
        {
            if (m_DurationUnitChangeDelegate != null) {
                this.m_DurationUnitChangeDelegate(param0);
            }
        }

        public void MarkerHit(int param0)
        {
            if (m_MarkerHitDelegate != null) {
                this.m_MarkerHitDelegate(param0);
            }
        }

        /// <summary>
        /// Both doubles are forwarded in order. Since they share a type, type checking would not
        /// catch a swapped pair.
        /// </summary>
        public void PositionChange(double param0, double param1)
        {
            if (m_PositionChangeDelegate != null) {
                this.m_PositionChangeDelegate(param0, param1);
            }
        }

        public void EndOfStream(int param0)
        {
            if (m_EndOfStreamDelegate != null) {
                this.m_EndOfStreamDelegate(param0);
            }
        }

        /// <summary>
        /// Two integers and a string are forwarded positionally. This method does not treat the
        /// warning differently from any other notification.
        /// </summary>
        public void Warning(int param0, int param1, string param2)
        {
            if (m_WarningDelegate != null) {
                this.m_WarningDelegate(param0, param1, param2);
            }
        }

        /// <summary>
        /// Error carries no details. Unlike MediaError, this call gives the handler nothing to
        /// inspect.
        /// </summary>
        public void Error()
        {
            if (m_ErrorDelegate != null) {
                this.m_ErrorDelegate();
            }
        }

        /// <summary>
        /// The flag is forwarded on each call, and the sink keeps no record of whether buffering is
        /// in progress. A handler that needs the current buffering state must track it from
        /// successive calls.
        /// </summary>
        public void Buffering(bool param0)
        {
            if (m_BufferingDelegate != null) {
                this.m_BufferingDelegate(param0);
            }
        }

        /// <summary>
        /// The integer is passed through without interpretation, and nothing in the sink reconnects
        /// or resets after a disconnect.
        /// </summary>
        public void Disconnect(int param0)
        {
            if (m_DisconnectDelegate != null) {
                this.m_DisconnectDelegate(param0);
            }
        }

        public void NewStream()
        {
            if (m_NewStreamDelegate != null) {
                this.m_NewStreamDelegate();
            }
        }

        /// <summary>
        /// Both strings are handed over in order, without parsing or acting on the command in the
        /// sink.
        /// </summary>
        public void ScriptCommand(string param0, string param1)
        {
            if (m_ScriptCommandDelegate != null) {
                this.m_ScriptCommandDelegate(param0, param1);
            }
        }

        public void StatusChange()
        {
            if (m_StatusChangeDelegate != null) {
                this.m_StatusChangeDelegate();
            }
        }

        public void AudioLanguageChange(int param0)
        {
            if (m_AudioLanguageChangeDelegate != null) {
                this.m_AudioLanguageChangeDelegate(param0);
            }
        }

        /// <summary>
        /// PlayStateChange forwards the raw integer state without mapping it to names. A handler
        /// that compares against particular states must do its own mapping.
        /// </summary>
        public void PlayStateChange(int param0)
        {
            if (m_PlayStateChangeDelegate != null) {
                this.m_PlayStateChangeDelegate(param0);
            }
        }

        /// <summary>
        /// Open state is reported through its own delegate, separate from play state, so a handler
        /// registered on one receives nothing from the other.
        /// </summary>
        public void OpenStateChange(int param0)
        {
            if (m_OpenStateChangeDelegate != null) {
                this.m_OpenStateChangeDelegate(param0);
            }
        }

    }
}
