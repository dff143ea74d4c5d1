/*
 * Receives the media player's regional button events through the IWMPRegionalButtonEvents
 * interface and forwards each one to the delegate field of the same name. Code in this assembly
 * creates the helper and assigns the delegates it wants; the player's COM side then calls the on…
 * methods. Each method checks only its own delegate, so unassigned events are dropped quietly, and
 * no event carries arguments. ClassInterfaceType.None means COM reaches the object only through
 * the interfaces it implements.
 */
namespace WMPLib
{
    // This class will help with the event handling for the IWMPRegionalButtonEvents interface.
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IWMPRegionalButtonEvents_SinkHelper : IWMPRegionalButtonEvents
    {
        // Delegate declarations.
        public IWMPRegionalButtonEvents_onkeyupEventHandler m_onkeyupDelegate;
        /// <summary>
        /// Each delegate field is read when its event fires, so assigning or clearing one changes
        /// only the events that come after.
        /// </summary>
        public IWMPRegionalButtonEvents_onkeydownEventHandler m_onkeydownDelegate;
        public IWMPRegionalButtonEvents_onkeypressEventHandler m_onkeypressDelegate;
        public IWMPRegionalButtonEvents_onmouseoutEventHandler m_onmouseoutDelegate;
        public IWMPRegionalButtonEvents_onmouseoverEventHandler m_onmouseoverDelegate;
        public IWMPRegionalButtonEvents_onmousemoveEventHandler m_onmousemoveDelegate;
        public IWMPRegionalButtonEvents_onmouseupEventHandler m_onmouseupDelegate;
        public IWMPRegionalButtonEvents_onmousedownEventHandler m_onmousedownDelegate;
        public IWMPRegionalButtonEvents_ondblclickEventHandler m_ondblclickDelegate;
        public IWMPRegionalButtonEvents_onclickEventHandler m_onclickDelegate;
        public IWMPRegionalButtonEvents_onfocusEventHandler m_onfocusDelegate;
        public IWMPRegionalButtonEvents_onblurEventHandler m_onblurDelegate;
        /// <summary>
        /// Set to zero by the constructor; none of the event methods read or change it.
        /// </summary>
        public int m_dwCookie;

        // Implementation of the interface members.
        public void onkeyup()
        {
            // A null delegate means no handler is registered, and the event is ignored instead of
            // raising a NullReferenceException; every method below follows the same
            // check-then-invoke pattern.
            if (null != m_onkeyupDelegate)
                m_onkeyupDelegate();
        }
        public void onkeydown()
        {
            if (null != m_onkeydownDelegate)
                m_onkeydownDelegate();
        }
        public void onkeypress()
        {
            if (null != m_onkeypressDelegate)
                m_onkeypressDelegate();
        }
        public void onmouseout()
        {
            if (null != m_onmouseoutDelegate)
                m_onmouseoutDelegate();
        }
        public void onmouseover()
        {
            if (null != m_onmouseoverDelegate)
                m_onmouseoverDelegate();
        }
        public void onmousemove()
        {
            if (null != m_onmousemoveDelegate)
                m_onmousemoveDelegate();
        }
        public void onmouseup()
        {
            if (null != m_onmouseupDelegate)
                m_onmouseupDelegate();
        }
        public void onmousedown()
        {
            if (null != m_onmousedownDelegate)
                m_onmousedownDelegate();
        }
        public void ondblclick()
        {
            if (null != m_ondblclickDelegate)
                m_ondblclickDelegate();
        }
        public void onclick()
        {
            // The call passes no arguments, so a handler cannot learn from it which button was
            // clicked or where.
            if (null != m_onclickDelegate)
                m_onclickDelegate();
        }
        public void onfocus()
        {
            if (null != m_onfocusDelegate)
                m_onfocusDelegate();
        }
        public void onblur()
        {
            if (null != m_onblurDelegate)
                m_onblurDelegate();
        }

        // Constructor.
        internal IWMPRegionalButtonEvents_SinkHelper()
        {
            // The constructor is internal, so only code in this assembly can create a sink; every
            // delegate starts null, which leaves all events ignored until handlers are assigned.
            m_dwCookie = 0;
            m_onkeyupDelegate = null;
            m_onkeydownDelegate = null;
            m_onkeypressDelegate = null;
            m_onmouseoutDelegate = null;
            m_onmouseoverDelegate = null;
            m_onmousemoveDelegate = null;
            m_onmouseupDelegate = null;
            m_onmousedownDelegate = null;
            m_ondblclickDelegate = null;
            m_onclickDelegate = null;
            m_onfocusDelegate = null;
            m_onblurDelegate = null;
        }
    }
}
