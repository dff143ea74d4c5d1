/*
 * Declares managed views of the media player's COM interfaces so .NET code can read visualization
 * presets and drive the dot-plane effect. Each interface is marked ComImport with a fixed Guid, so
 * the runtime binds it to the native object by that identifier and nothing here implements it.
 * IBattery gives a count and an indexer that hands back presets as IDispatch objects, which can be
 * viewed as IBatteryPreset or one of its two derived kinds. IDotPlaneEffect groups camera, spin,
 * fallback, colour and transparency settings with two commands.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WMPLib
{
    /// <summary>
    /// Dual interface: callers can go through the vtable or through IDispatch by DispId, so both
    /// the member order and each DispId must match the native type library; reordering members
    /// shifts vtable slots and calls land on the wrong native method.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("F8578BFA-CD8F-4CE1-A684-5B7E85FCA7DC")]
    public interface IBattery
    {
        /// <summary>
        /// Only a getter is declared, so the count is read-only and each read is a call into the
        /// native object.
        /// </summary>
        [DispId(1)]
        int presetCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
        
        /// <summary>
        /// IndexerName gives the indexer the metadata name preset, which late-bound callers see,
        /// while C# code still writes battery[i]; the result arrives as an IDispatch pointer typed
        /// as plain object.
        /// </summary>
        [IndexerName("preset")]
        [DispId(2)]
        object this[[In]  int nIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("40C6BDE7-9C90-49D4-AD20-BEF81A6C5F22")]
    public interface IBatteryPreset
    {
        [DispId(1)]
        string title { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Redeclares title with new and the same DispId because COM interop does not place inherited
    /// members into a derived interface's vtable; without it the derived vtable would lack the
    /// title slot.
    /// </summary>
    [ComImport, Guid("F85E2D65-207D-48DB-84B1-915E1735DB17"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IBatteryRandomPreset : IBatteryPreset
    {
        [DispId(1)]
        new string title { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Same redeclaration as the random preset, so a saved preset's title resolves both through its
    /// own vtable and through DispId 1.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("876E7208-0172-4EBB-B08B-2E1D30DFE44C")]
    public interface IBatterySavedPreset : IBatteryPreset
    {
        [DispId(1)]
        new string title { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// DispIds do not follow declaration order, since reset and stopSpin sit between the spin flags
    /// and the colours. Vtable slots follow the declarations, so keep this sequence even where
    /// DispIds look out of place.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("37327700-EF20-11D2-9431-00A0C92A2F2D")]
    public interface IDotPlaneEffect
    {
        /// <summary>
        /// Camera distance and both fallback settings are single-precision floats, each with a
        /// getter and setter sharing one DispId.
        /// </summary>
        [DispId(0x206c)]
        float cameraDistance { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206c)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206c)] [param: In] set; }
        
        [DispId(0x206d)]
        float fallbackAcceleration { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206d)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206d)] [param: In] set; }
        
        [DispId(0x206e)]
        float fallbackSpeed { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206e)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206e)] [param: In] set; }
        
        [DispId(0x206f)]
        bool spinZ { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206f)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x206f)] [param: In] set; }
        
        [DispId(0x2070)]
        bool spinX { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2070)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2070)] [param: In] set; }
        
        [DispId(0x2071)]
        bool spinY { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2071)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2071)] [param: In] set; }
        
        /// <summary>
        /// Unlike the properties, these commands carry MethodImpl on the method itself rather than
        /// on separate accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2079)]
        void reset();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x207a)]
        void stopSpin();
        
        /// <summary>
        /// Colours cross the boundary as BSTR strings, not numbers; the native object decides which
        /// formats it accepts.
        /// </summary>
        [DispId(0x2073)]
        string backgroundColor { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2073)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2073)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(0x2074)]
        string fadeColor1 { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2074)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2074)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(0x2075)]
        string fadeColor2 { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2075)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2075)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(0x2076)]
        string fadeColor3 { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2076)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2076)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(0x2077)]
        string fadeColor4 { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2077)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2077)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(0x2078)]
        string fadeColor5 { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2078)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2078)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// The bool marshals to the COM boolean type by default, as with the spin flags.
        /// </summary>
        [DispId(0x207b)]
        bool transparent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x207b)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x207b)] [param: In] set; }
    }
}
