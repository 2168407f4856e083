/*
 * Declares a COM component's dispatch interface for the .NET runtime. Each accessor and method
 * here has no body: the runtime turns a call into IDispatch::Invoke on the COM object and picks
 * the member by its DispId, not by its position. The Guid together with TypeIdentifier marks the
 * interface for type equivalence, so it matches any declaration that carries the same Guid. Ints,
 * doubles and BStr strings travel as VARIANTs, GetViewRect passes four ints by reference so the
 * component can write them back, and AboutBox uses -552, the standard DISPID_ABOUTBOX. The
 * interface keeps no state of its own.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CADViewerXLib;

/// <summary>
///   Interface  _CADViewerX
///   </summary>
[Guid("3FD67518-FC27-4843-A151-03A358907033")]
[TypeIdentifier]
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface _CADViewerX
{

  #region Property

  /// <summary>
  ///   Property ViewState
  /// </summary>
  [DispId(41)]
  int ViewState
  {
    // The getter and setter carry the same DispId 41 as the property. IDispatch tells a read from
    // a write by the invoke flag (property get versus property put), so the two can share one id.
    // That id must match the one the component publishes, or the call reaches another member or
    // fails.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(41)]
    get;
    // The runtime builds this call because there is no managed body. Assigning ViewState = 2, for
    // example, sends one VT_I4 argument 2 under DispId 41 with the property-put flag. The managed
    // side checks no range, so any int reaches the component unchanged.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(41)]
    set;
  }
  /// <summary>
  ///   Property Skin
  /// </summary>
  [DispId(52)]
  int Skin
  {
    // Reading Skin asks the component for DispId 52 and converts the returned VARIANT to int. If
    // Invoke reports a failure, the runtime raises an exception, typically a COMException, at this
    // call site instead of returning a value.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(52)]
    get;
    // Each property and method in this interface has an id that no other member uses; 52, for
    // example, sits between SetTZServices at 51 and FuncsHide at 53. Renaming or reordering
    // declarations therefore changes nothing, but editing a DispId sends the call to a different
    // member.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(52)]
    set;
  }

  /// <summary>
  ///   Property FuncsHide
  /// </summary>
  [DispId(53)]
  string FuncsHide
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(53)]
    // ReSharper disable once UnusedMember.Global
    get;
    // Strings cross as BSTR. The marshaler allocates a BSTR from the managed string for the call
    // and frees it afterwards, and a null string goes across as a null BSTR pointer, not as an
    // empty one.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(53)]
    set;
  }

  /// <summary>
  ///   Property EnableMark
  /// </summary>
  [DispId(57)]
  int EnableMark
  {
    // The getter returns whatever 32-bit value the component reports for DispId 57. The
    // declaration sets no list of allowed values, so a caller comparing the result should not
    // assume it is one of the values it wrote.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(57)]
    get;
    // Setting EnableMark passes the new value as the single put argument. The runtime marks it for
    // Invoke as the DISPID_PROPERTYPUT named argument, which is how IDispatch tells a property put
    // from a method call with one parameter.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(57)]
    set;
  }

  /// <summary>
  ///   Property TTFToSHX
  /// </summary>
  [DispId(70)]
  int TTFToSHX
  {
    // The DispId 70 attribute gives the runtime the id directly, so the name TTFToSHX is never
    // looked up on the component. Renaming the property in C# has no effect on which member the
    // component runs.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(70)]
    get;
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(70)]
    // ReSharper disable once UnusedMember.Global
    set;
  }

  /// <summary>
  ///   Property EnableEditor
  /// </summary>
  [DispId(71)]
  int EnableEditor
  {
    // The object must be reachable as this interface before any accessor runs. Casting a COM
    // object to _CADViewerX queries it for the interface's Guid, and an object that refuses the
    // query makes the cast throw InvalidCastException.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(71)]
    get;
    // Setting EnableEditor returns nothing to the caller. The caller learns the outcome only from
    // an exception raised by a failing Invoke, or by reading the getter above afterwards.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(71)]
    set;
  }

  /// <summary>
  ///   Property LayoutShowPaper
  /// </summary>
  [DispId(82)]
  int LayoutShowPaper
  {
    // The interface is ComImport, so the runtime, not managed code, supplies the implementation of
    // every accessor. The InternalCall and Runtime attributes state exactly that, which is why the
    // accessors have no bodies.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(82)]
    get;
    // The property is declared int, not bool, so no VARIANT_BOOL conversion takes place, where
    // true would become -1. Writing 0 or 1 sends that integer unchanged as VT_I4 under DispId 82.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(82)]
    // ReSharper disable once UnusedMember.Global
    set;
  }

  /// <summary>
  ///   Property Enable2DBarcode
  /// </summary>
  [DispId(89)]
  int Enable2DBarcode
  {
    // The property and both of its accessors carry 89. Keeping the three ids equal means reads and
    // writes reach the same member, whichever attribute the runtime consults.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(89)]
    // ReSharper disable once UnusedMember.Global
    get;
    // The setter passes the int by value. Nothing written here is cached on the managed side, so a
    // later read of Enable2DBarcode asks the component again and returns whatever it holds at that
    // moment.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(89)]
    set;
  }

  /// <summary>
  ///   Property DefaultFontSize
  /// </summary>
  [DispId(93)]
  double DefaultFontSize
  {
    // DefaultFontSize is the only double property in the interface. Its getter receives a VT_R8
    // and returns it as a 64-bit double, so a stored 2.5 reads back as 2.5 and is not cut to an
    // int.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(93)]
    get;
    // Writing DefaultFontSize sends the double as VT_R8 under DispId 93. An int argument such as 3
    // is widened by C# to 3.0 before the call, and NaN or infinity pass through without any check
    // on this side.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(93)]
    set;
  }

  /// <summary>
  ///   Property IsRibbonUI
  /// </summary>
  [DispId(94)]
  int IsRibbonUI
  {
    // IsRibbonUI is read with DispId 94. The returned int can be any value the component chooses,
    // because the declaration does not limit it to 0 and 1.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(94)]
    get;
    // Each put on this interface is a separate Invoke round trip to the COM object. Setting
    // IsRibbonUI and then Skin costs one call each, and the two writes reach the component in the
    // order the caller makes them.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(94)]
    set;
  }
  /// <summary>
  ///   Property ShowThinkLine
  /// </summary>
  [DispId(97)]
  int ShowThinkLine
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(97)]
    // ReSharper disable once UnusedMember.Global
    get;
    // This setter is the last property in the interface. The methods that follow return their int
    // or BSTR results as declared, and the interface gives those numbers no meaning, so each
    // caller must interpret them itself.
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(97)]
    set;
  }

  #endregion

  #region Method

  /// <summary>
  ///   Method AboutBox
  /// </summary>
  [DispId(-552)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  void AboutBox();

  /// <summary>
  ///   Method InitViewer
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(1)]
  int InitViewer([MarshalAs(UnmanagedType.BStr)] string DocFile, int ToolbarState);

  /// <summary>
  ///   Method SetRegCode
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(2)]
  int SetRegCode([MarshalAs(UnmanagedType.BStr)] string Code);

  /// <summary>
  ///   Method SetAccessCode
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(3)]
  int SetAccessCode([MarshalAs(UnmanagedType.BStr)] string Code);

  /// <summary>
  ///   Method SetToolBar
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(4)]
  int SetToolBar(int Show);

  /// <summary>
  ///   Method SelectBox
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(6)]
  int SelectBox();

  /// <summary>
  ///   Method OpenFile
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(8)]
  int OpenFile([MarshalAs(UnmanagedType.BStr)] string FileName);

  /// <summary>
  ///   Method OpenMarkFile
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(61)]
  int OpenMarkFile([MarshalAs(UnmanagedType.BStr)] string FileName);

  /// <summary>
  ///   Method SaveAsDwg
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(9)]
  int SaveAsDwg([MarshalAs(UnmanagedType.BStr)] string DwgName);

  /// <summary>
  ///   Method Save
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(10)]
  int Save();

  /// <summary>
  ///   Method ZoomIn
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(11)]
  int ZoomIn();

  /// <summary>
  ///   Method ZoomOut
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(12)]
  int ZoomOut();
  /// <summary>
  ///   Method ZoomWin
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(13)]
  int ZoomWin();

  /// <summary>
  ///   Method ZoomAll
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(14)]
  int ZoomAll();

  /// <summary>
  ///   Method Dolly
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(15)]
  int Dolly();
  /// <summary>
  ///   Method Rotate
  /// </summary>
  [DispId(16)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int Rotate();
  /// <summary>
  ///   Method RegenAll
  /// </summary>
  [DispId(17)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int RegenAll();
  /// <summary>
  ///   Method SetViewRect
  /// </summary>
  [DispId(18)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int SetViewRect(int Left, int Top, int Right, int Bottom);
  /// <summary>
  ///   Method GetViewRect
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(19)]
  int GetViewRect(ref int Left, ref int Top, ref int Right, ref int Bottom);
  /// <summary>
  ///   Method FullScreen
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(20)]
  int FullScreen();
  /// <summary>
  ///   Method DistTool
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(21)]
  int DistTool();
  /// <summary>
  ///   Method AreaTool
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(22)]
  int AreaTool();
  /// <summary>
  ///   Method LayerMgr
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(23)]
  int LayerMgr();

  /// <summary>
  ///   Method SnapOption
  /// </summary>
  [DispId(24)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int SnapOption();

  /// <summary>
  ///   Method MarkPen
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(25)]
  int MarkPen();

  /// <summary>
  ///   Method MarkText
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(26)]
  int MarkText();

  /// <summary>
  ///   Method MarkMText
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(27)]
  int MarkMText();

  /// <summary>
  ///   Method MarkDelEnt
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(28)]
  int MarkDelEnt();
  /// <summary>
  ///   Method MarkLine
  /// </summary>
  [PreserveSig]
  [DispId(29)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkLine();
  /// <summary>
  ///   Method MarkPLine
  /// </summary>
  [PreserveSig]
  [DispId(30)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkPLine();
  /// <summary>
  ///   Method MarkRect
  /// </summary>
  [PreserveSig]
  [DispId(31)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkRect();
  /// <summary>
  ///   Method MarkMgr
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(32)]
  int MarkMgr();

  /// <summary>
  ///   Method MarkGetText
  /// </summary>
  [DispId(33)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [return: MarshalAs(UnmanagedType.BStr)]
  string MarkGetText([MarshalAs(UnmanagedType.BStr)] string UserName);

  /// <summary>
  ///   Method MarkEditText
  /// </summary>
  [DispId(43)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkEditText();

  /// <summary>
  ///   Method MarkCircle
  /// </summary>
  [DispId(54)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkCircle();

  /// <summary>
  ///   Method MarkSetName
  /// </summary>
  [DispId(55)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkSetName([MarshalAs(UnmanagedType.BStr)] string Name);

  /// <summary>
  ///   Method MarkSetColor
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(56)]
  int MarkSetColor(int ColorIndex);

  /// <summary>
  ///   Method MarkImage
  /// </summary>
  [DispId(58)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkImage([MarshalAs(UnmanagedType.BStr)] string ImgSrcUrl, double x, double y, int ImgWidth, int ImgHeight, int KeyId);

  /// <summary>
  ///   Method MarkSelEnt
  /// </summary>
  [DispId(59)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkSelEnt();

  /// <summary>
  ///   Method MarkBlock
  /// </summary>
  [PreserveSig]
  [DispId(64)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkBlock([MarshalAs(UnmanagedType.BStr)] string BlockSrcUrl, double x, double y, double s, double a, int KeyId);

  /// <summary>
  ///   Method MarkBlockEx
  /// </summary>
  [DispId(67)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkBlockEx([MarshalAs(UnmanagedType.BStr)] string BlockSrcUrl, [MarshalAs(UnmanagedType.BStr)] string LayerName, double x, double y, double s, double a, int KeyId);

  /// <summary>
  ///   Method MarkSaveFile
  /// </summary>
  [DispId(68)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int MarkSaveFile([MarshalAs(UnmanagedType.BStr)] string UserName, [MarshalAs(UnmanagedType.BStr)] string DestFile);

  /// <summary>
  ///   Method MarkInsertFile
  /// </summary>
  [PreserveSig]
  [DispId(69)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int MarkInsertFile([MarshalAs(UnmanagedType.BStr)] string SrcFile);

  /// <summary>
  ///   Method HttpOpen
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(34)]
  int HttpOpen([MarshalAs(UnmanagedType.BStr)] string SrcUrl, [MarshalAs(UnmanagedType.BStr)] string DestPath);

  /// <summary>
  ///   Method HttpSave
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(35)]
  int HttpSave([MarshalAs(UnmanagedType.BStr)] string SaveUrl);

  /// <summary>
  ///   Method HttpOpenMark
  /// </summary>
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [DispId(36)]
  int HttpOpenMark([MarshalAs(UnmanagedType.BStr)] string UrlOpen, [MarshalAs(UnmanagedType.BStr)] string UrlSave);

  /// <summary>
  ///   Method HttpDownFile
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(63)]
  int HttpDownFile([MarshalAs(UnmanagedType.BStr)] string SrcUrl, [MarshalAs(UnmanagedType.BStr)] string DestFileName, [MarshalAs(UnmanagedType.BStr)] string DestFileTime);

  /// <summary>
  ///   Method FtpInfo
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(37)]
  int FtpInfo([MarshalAs(UnmanagedType.BStr)] string Server, int Port, [MarshalAs(UnmanagedType.BStr)] string User, [MarshalAs(UnmanagedType.BStr)] string Pass);

  /// <summary>
  ///   Method FtpOpen
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(38)]
  int FtpOpen([MarshalAs(UnmanagedType.BStr)] string SrcUrl, [MarshalAs(UnmanagedType.BStr)] string DestPath);

  /// <summary>
  ///   Method FtpSave
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(39)]
  int FtpSave([MarshalAs(UnmanagedType.BStr)] string SaveUrl);

  /// <summary>
  ///   Method FtpOpenMark
  /// </summary>
  [DispId(40)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int FtpOpenMark([MarshalAs(UnmanagedType.BStr)] string UrlOpen, [MarshalAs(UnmanagedType.BStr)] string UrlSave);

  /// <summary>
  ///   Method FtpDown
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(50)]
  int FtpDown([MarshalAs(UnmanagedType.BStr)] string SrcUrl);

  /// <summary>
  ///   Method FtpDownFile
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(62)]
  int FtpDownFile([MarshalAs(UnmanagedType.BStr)] string SrcUrl, [MarshalAs(UnmanagedType.BStr)] string DestFileName, [MarshalAs(UnmanagedType.BStr)] string DestFileTime);

  /// <summary>
  ///   Method SetBackgroundColor
  /// </summary>
  [DispId(42)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int SetBackgroundColor(int red, int green, int blue);

  /// <summary>
  ///   Method GetErrorMsg
  /// </summary>
  [PreserveSig]
  [DispId(44)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetErrorMsg();

  /// <summary>
  ///   Method FtpInfoEncode
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(45)]
  int FtpInfoEncode([MarshalAs(UnmanagedType.BStr)] string EnCodeInfo);

  /// <summary>
  ///   Method GetToolBar
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(46)]
  int GetToolBar();

  /// <summary>
  ///   Method OpenOption
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(47)]
  int OpenOption(int MsgShow, int op2, int op3, int op4, int op5);
  /// <summary>
  ///   Method SetServiceCode
  /// </summary>
  [DispId(48)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int SetServiceCode([In] [MarshalAs(UnmanagedType.BStr)] string User, [In] [MarshalAs(UnmanagedType.BStr)] string Date, [In] [MarshalAs(UnmanagedType.BStr)] string Can, [In] [MarshalAs(UnmanagedType.BStr)] string Code);

  /// <summary>
  ///   Method SetDisplayDriver
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(49)]
  int SetDisplayDriver([In] int DriverType);

  /// <summary>
  ///   Method SetTZServices
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(51)]
  int SetTZServices([MarshalAs(UnmanagedType.BStr)] string TZSrvUrl);

  /// <summary>
  ///   Method QueryProp
  /// </summary>
  [DispId(60)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int QueryProp();

  /// <summary>
  ///   Method SetEditMode
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(65)]
  int SetEditMode(int IsEdit);

  /// <summary>
  ///   Method FindLocation
  /// </summary>
  [DispId(66)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int FindLocation([MarshalAs(UnmanagedType.BStr)] string KeyWord);
  /// <summary>
  ///   Method AddBlock
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(72)]
  int AddBlock([MarshalAs(UnmanagedType.BStr)] string LayerName, double x, double y, double scale, double angle, [MarshalAs(UnmanagedType.BStr)] string BlockSrcUrl, int KeyId);

  /// <summary>
  ///   Method AddImage
  /// </summary>
  [DispId(73)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int AddImage([MarshalAs(UnmanagedType.BStr)] string LayerName, double x, double y, int ImgWidth, int ImgHeight, [MarshalAs(UnmanagedType.BStr)] string ImgSrcUrl, int KeyId);

  /// <summary>
  ///   Method AddImageByKey
  /// </summary>
  [DispId(98)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int AddImageByKey([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string KeyName, int ImgWidth, int ImgHeight, [MarshalAs(UnmanagedType.BStr)] string ImgSrcUrl, int KeyId);

  /// <summary>
  ///   Method AddLine
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(74)]
  int AddLine([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string styleName, int ColorIndex, double x1, double y1, double x2, double y2, int KeyId);

  /// <summary>
  ///   Method AddPLine
  /// </summary>
  [DispId(75)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int AddPLine([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string styleName, int ColorIndex, [MarshalAs(UnmanagedType.BStr)] string posInfos, int KeyId);

  /// <summary>
  ///   Method AddRect
  /// </summary>
  [DispId(76)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int AddRect([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string styleName, int ColorIndex, double x1, double y1, double x2, double y2, double lineWidth, int KeyId);

  /// <summary>
  ///   Method AddCircle
  /// </summary>
  [DispId(77)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int AddCircle([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string styleName, int ColorIndex, double x, double y, double r, int KeyId);

  /// <summary>
  ///   Method AddText
  /// </summary>
  [DispId(78)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  int AddText([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string styleName, int ColorIndex, double x, double y, double height, [MarshalAs(UnmanagedType.BStr)] string text, int KeyId);

  /// <summary>
  ///   Method Add2DBar
  /// </summary>
  [DispId(87)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int Add2DBar([MarshalAs(UnmanagedType.BStr)] string LayerName, int ColorIndex, double x, double y, double height, [MarshalAs(UnmanagedType.BStr)] string textBar, int KeyId);

  /// <summary>
  ///   Method GetAllText
  /// </summary>
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [DispId(79)]
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetAllText([MarshalAs(UnmanagedType.BStr)] string LayerName, [MarshalAs(UnmanagedType.BStr)] string splitChar);

  /// <summary>
  ///   Method SetFontsPath
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [DispId(80)]
  int SetFontsPath([MarshalAs(UnmanagedType.BStr)] string SearchPath);

  /// <summary>
  ///   Method DoPrint
  /// </summary>
  [PreserveSig]
  [DispId(81)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int DoPrint();

  /// <summary>
  ///   Method CreateHumbnail
  /// </summary>
  [DispId(83)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [return: MarshalAs(UnmanagedType.BStr)]
  string CreateHumbnail([MarshalAs(UnmanagedType.BStr)] string LocalFile, int ThumbnailWidth, int ThumbnailHeight);

  /// <summary>
  ///   Method PrintToPDF
  /// </summary>
  [PreserveSig]
  [DispId(85)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int PrintToPDF(int nPaper, int nDirect, int nColor, int nLayout, [MarshalAs(UnmanagedType.BStr)] string DwgFile, [MarshalAs(UnmanagedType.BStr)] string PdfFile, [MarshalAs(UnmanagedType.BStr)] string Autor);

  /// <summary>
  ///   Method GetDwgKeywords
  /// </summary>
  [DispId(86)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetDwgKeywords([MarshalAs(UnmanagedType.BStr)] string SrcDwg);

  /// <summary>
  ///   Method ShowMarkData
  /// </summary>
  [DispId(88)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.BStr)]
  string ShowMarkData([MarshalAs(UnmanagedType.BStr)] string jsonData);

  /// <summary>
  ///   Method Set2DBarInfo
  /// </summary>
  [PreserveSig]
  [DispId(90)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int Set2DBarInfo([MarshalAs(UnmanagedType.BStr)] string LayerName, int ColorIndex, double height, [MarshalAs(UnmanagedType.BStr)] string textBar);

  /// <summary>
  ///   Method SetWaterMark
  /// </summary>
  [DispId(91)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.BStr)]
  string SetWaterMark([MarshalAs(UnmanagedType.BStr)] string waterMark);

  /// <summary>
  ///   Method Set2DBarColorMap
  /// </summary>
  [DispId(92)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int Set2DBarColorMap([MarshalAs(UnmanagedType.BStr)] string colorMap);

  /// <summary>
  ///   Method DelEntity
  /// </summary>
  [DispId(95)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  int DelEntity(int KeyId);
  /// <summary>
  ///   Method PrintToPng
  /// </summary>
  [DispId(96)]
  [PreserveSig]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.BStr)]
  string PrintToPng([MarshalAs(UnmanagedType.BStr)] string DwgFile, [MarshalAs(UnmanagedType.BStr)] string SavePath, int ImgWidth, int ImgHeight);
  /// <summary>
  ///   Method GetGNCode
  /// </summary>
  [DispId(99)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [PreserveSig]
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetGNCode([MarshalAs(UnmanagedType.BStr)] string Key);
  /// <summary>
  ///   Method ExecuteAction
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [DispId(100)]
  [PreserveSig]
  int ExecuteAction([MarshalAs(UnmanagedType.BStr)] string CmdName);

  #endregion
}
