/*
 * Declares managed views of the media player's COM contracts, so .NET code can call into the
 * player and receive its callbacks. The slider and video event interfaces are dispatch-only sink
 * contracts: the component invokes their methods by DispId, and the matching parameterless
 * delegates are the managed handler types for those events. The dual interfaces can be called
 * either through a vtable or through IDispatch, so their member order and DispIds must match the
 * component's type library exactly. WMPAutoMenuCtrlClass is the one creatable class; its only
 * method has no managed body and is forwarded to the COM object at runtime.
 */
namespace WMPLib {
    using System.Runtime.InteropServices;
    
    
    
    /// <summary>
    /// InterfaceIsIDispatch makes the runtime reach these methods by DispId through Invoke rather
    /// than by vtable slot, so renaming a method is harmless, but changing a DispId silently
    /// detaches it from the component's event.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CDAC14D2-8BE4-11D3-BB48-00A0C93CA73A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPSliderCtrlEvents {
        
        /// <summary>
        /// The three slider events (5430, 5431, 5432) carry no arguments, so a handler learns only
        /// which event fired and must read any position from elsewhere.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5430)]
        void ondragbegin();
        
        [System.Runtime.InteropServices.DispIdAttribute(5431)]
        void ondragend();
        
        [System.Runtime.InteropServices.DispIdAttribute(5432)]
        void onpositionchange();
    }

    /// <summary>
    /// ComVisible(false) keeps these delegate types out of COM; they serve only managed subscribers
    /// and take no arguments, matching the sink methods above.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IWMPSliderCtrlEvents_ondragbeginEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IWMPSliderCtrlEvents_ondragendEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IWMPSliderCtrlEvents_onpositionchangeEventHandler();

    /// <summary>
    /// A dual interface calls through the vtable in declaration order, so count must stay ahead of
    /// Item; reordering them would send calls to the wrong slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4A976298-8C0D-11D3-B389-00C04F68574B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPStringCollection {
        
        /// <summary>
        /// count has only a getter, so the collection cannot be resized through this view.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int count {
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
        }
        
        /// <summary>
        /// The BSTR returned by the component is copied into a managed string by the marshaller,
        /// and the marshaller then frees the native buffer, so callers never release it themselves.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        string Item([System.Runtime.InteropServices.InAttribute()] int lIndex);
    }
    
    /// <summary>
    /// version, appColorLight and OnColorChange use the same DispIds (10005, 10012, 10018) here as
    /// in IWMPTemplatesExternal, so a late-bound caller reaches the same member through either
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2E922378-EE70-4CEB-BBAB-CE7CE4A04816")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPSubscriptionServiceExternal : WMPLib.IWMPExternal {
        
        [System.Runtime.InteropServices.DispIdAttribute(10005)]
        string version {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10005)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10012)]
        string appColorLight {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10012)]
            get;
        }
        
        /// <summary>
        /// OnColorChange is set-only and is marshalled as IDispatch: the caller hands the component
        /// a dispatch object, and with no getter that object cannot be read back through this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10018)]
        object OnColorChange {
            [System.Runtime.InteropServices.DispIdAttribute(10018)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper, so the caller
        /// holds a COM reference for as long as the wrapper is alive.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10009)]
        WMPLib.IWMPDownloadManager DownloadManager {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(10009)]
            get;
        }
    }

    /// <summary>
    /// The colour members (10012–10017) all return strings, so any parsing into colour values
    /// happens on the caller's side.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FFFB0104-CCBB-4513-8B6B-46F5098FAB43")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPTemplatesExternal : WMPLib.IWMPExternalColors {
        
        [System.Runtime.InteropServices.DispIdAttribute(10005)]
        string version {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10005)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10012)]
        string appColorLight {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10012)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10018)]
        object OnColorChange {
            [System.Runtime.InteropServices.DispIdAttribute(10018)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10013)]
        string appColorMedium {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10013)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10014)]
        string appColorDark {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10014)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(10015)]
        string appColorButtonHighlight {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10015)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10016)]
        string appColorButtonShadow {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10016)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10017)]
        string appColorButtonHoverFace {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10017)]
            get;
        }

        /// <summary>
        /// The bool results in this block use the default COM marshalling of VARIANT_BOOL, so any
        /// nonzero value the component returns arrives as true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10011)]
        void EditMetadata();

        [System.Runtime.InteropServices.DispIdAttribute(10010)]
        bool IsMetadataAvailableForEdit();

        [System.Runtime.InteropServices.DispIdAttribute(10019)]
        bool IsAutoMetadataDownloadAllowed();

        [System.Runtime.InteropServices.DispIdAttribute(10006)]
        void AdvancedEditDialog();

        [System.Runtime.InteropServices.DispIdAttribute(10021)]
        bool IsAdvancedEditDialogAvailable();
        
        /// <summary>
        /// IndexerName gives the indexer the name HueShiftedBitmapURL for late binding and other
        /// languages, while C# still calls it as an indexer; for example, templates[5] sends a
        /// property get with DispId 10020 and argument 5.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("HueShiftedBitmapURL")]
        [System.Runtime.InteropServices.DispIdAttribute(10020)]
        string this[[System.Runtime.InteropServices.InAttribute()] int resID] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10020)]
            get;
        }

        /// <summary>
        /// FindMedia and BuyCD each pass one BSTR straight to the component; nothing here parses or
        /// checks the parameter string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10022)]
        void FindMedia([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrURLParams);

        [System.Runtime.InteropServices.DispIdAttribute(10023)]
        void BuyCD([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrURLParams);
        
        /// <summary>
        /// State is the only read-write property in this interface; its get and put share DispId
        /// 10024, as COM property accessors do.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10024)]
        string State {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(10024)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(10024)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// The video events follow the same dispatch-only sink pattern as the slider events: they are
    /// matched by DispId (5720 start, 5721 end) and carry no arguments.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A85C0477-714C-4A06-B9F6-7C8CA38B45DC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPVideoCtrlEvents {
        
        [System.Runtime.InteropServices.DispIdAttribute(5720)]
        void onvideostart();
        
        [System.Runtime.InteropServices.DispIdAttribute(5721)]
        void onvideoend();
    }

    /// <summary>
    /// The delegates are declared with end before start; their order does not matter because
    /// handlers are matched to events by name, not by position.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IWMPVideoCtrlEvents_onvideoendEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IWMPVideoCtrlEvents_onvideostartEventHandler();

    /// <summary>
    /// Being dual, this interface can be called through its vtable, so reset must remain its first
    /// and only method for those calls to land.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("07EC23DA-EF73-4BDE-A40F-F269E0B7AFD6")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IWMPVideoSettingsCtrl {
        
        [System.Runtime.InteropServices.DispIdAttribute(5904)]
        void reset();
    }
    
    /// <summary>
    /// ComImport with this Guid makes new WMPAutoMenuCtrlClass() create the COM object by its class
    /// ID. ClassInterfaceType.None stops the runtime from generating a class interface, so callers
    /// use the listed interfaces instead.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6B28F900-8D64-4B80-9963-CC52DDD1FBB4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class WMPAutoMenuCtrlClass : IWMPAutoMenuCtrl, WMPAutoMenuCtrl {
        
        /// <summary>
        /// virtual extern means there is no managed body: the runtime forwards each call to the COM
        /// object's method with DispId 6501, marshalling newVal as an input-only BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6501)]
        public virtual extern void show( [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);
    }
}
