/*
 * Declares the COM interface through which a media graph reports its events to a handler: state
 * and rate changes, end of playback or stream, script commands, markers, errors, credential and
 * license requests, metadata, DVD events and bitrate changes. The runtime builds every call from
 * these declarations. Being dual, the interface can be called through its vtable or, via
 * IDispatch, by each method's DispId. Every method takes punkGraph first, as an unsigned integer,
 * followed by data for that event.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WMPLib
{
    /// <summary>
    /// ComImport with this Guid makes the runtime treat the interface as an existing COM interface.
    /// The Guid is the identity used when a COM object is queried for it, so changing it breaks
    /// every cast to this type.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6B550945-018F-11D3-B14A-00C04F79FAA6")]
    public interface IWMPGraphEventHandler
    {
        /// <summary>
        /// InternalCall marks the bodies as supplied by the runtime's COM stubs, not by managed
        /// code. Declaration order fixes the vtable slots, so methods must not be reordered,
        /// inserted or removed, even though their DispIds are not sequential.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8151)]
        void NotifyGraphStateChange([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lGraphState);

        /// <summary>
        /// Same parameters as NotifyGraphStateChange but a separate DispId, 8173, so dispatch
        /// callers reach it as a distinct method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8173)]
        void AsyncNotifyGraphStateChange([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lGraphState);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8153)]
        void NotifyRateChange([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] double dRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8157)]
        void NotifyPlaybackEnd([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [MarshalAs(UnmanagedType.BStr)] string bstrQueuedUrl, uint dwCurrentContext);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8156)]
        void NotifyStreamEnd([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8158)]
        void NotifyScriptCommand([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] [MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] [MarshalAs(UnmanagedType.BStr)] string bstrParam);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8172)]
        void NotifyEarlyScriptCommand([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] [MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] [MarshalAs(UnmanagedType.BStr)] string bstrParam, [In] double dTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8159)]
        void NotifyMarkerHit([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lMarker);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8160)]
        void NotifyGraphError([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lErrMajor, [In] int lErrMinor, [In] int lCondition, [In] [MarshalAs(UnmanagedType.BStr)] string bstrInfo);

        /// <summary>
        /// pdwFlags is passed by reference, so the handler can change the flags it received.
        /// pfCancel is an out value that the handler must set before returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8161)]
        void NotifyAcquireCredentials([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] [MarshalAs(UnmanagedType.BStr)] string bstrRealm, [In] [MarshalAs(UnmanagedType.BStr)] string bstrSite, [In] [Out] [MarshalAs(UnmanagedType.BStr)] string bstrUser, [In] [Out] [MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In] [Out] ref uint pdwFlags, out bool pfCancel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8178)]
        void NotifyUntrustedLicense([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] [MarshalAs(UnmanagedType.BStr)] string bstrURL, out bool pfCancel);

        /// <summary>
        /// pPostData is passed by reference to its first byte, and dwPostDataSize gives the
        /// buffer's length, so the byte count comes only from that parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8162)]
        void NotifyLicenseDialog([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] [MarshalAs(UnmanagedType.BStr)] string bstrURL, [In] ref byte pPostData, [In] uint dwPostDataSize, [In] int lResult);

        /// <summary>
        /// pfResult is an out value, so every implementation has to assign it before returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8163)]
        void NotifyNeedsIndividualization([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, out bool pfResult);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8165)]
        void NotifyNewMetadata([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8166)]
        void NotifyNewMediaCaps([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8167)]
        void NotifyDisconnect([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lResult);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8168)]
        void NotifySave([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int fStarted, [In] int lResult);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8169)]
        void NotifyDelayClose([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] bool fDelay);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8170)]
        void NotifyDVD([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] int lEventCode, [In] int lParam1, [In] int lParam2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8171)]
        void NotifyRequestAppThreadAction([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] uint dwAction);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8174)]
        void NotifyPrerollReady([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8177)]
        void NotifyNewIcons([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8179)]
        void NotifyStepComplete([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph);

        /// <summary>
        /// Last declared method, holding the final vtable slot. Its DispId, 8180, is the highest in
        /// the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8180)]
        void NotifyNewBitrate([In] [ComAliasName("WMPLib.ULONG_PTR")] uint punkGraph, [In] uint dwBitrate);
    }
}
