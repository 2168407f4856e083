// Stands in for the wrapper that aximp generates over the CADViewerX ActiveX control (its OCX is not
// in the repo). The control's class id is read from the setting "CADViewerX.Clsid" of the program's
// config file: the installed OCX's type library gives it.
using System;
using System.Configuration;
using System.Windows.Forms;

namespace CADViewer.Controls
{
    /// <summary>
    /// Each control event with parameters gets a delegate type whose argument class carries those
    /// parameters. OnInit has none and uses the plain EventHandler instead.
    /// </summary>
    public delegate void _CADViewerXEvents_OnFileOpenEventHandler(object sender, _CADViewerXEvents_OnFileOpenEvent e);
    public delegate void _CADViewerXEvents_OnFileProgressEventHandler(object sender, _CADViewerXEvents_OnFileProgressEvent e);
    public delegate void _CADViewerXEvents_OnSelectBoxEventHandler(object sender, _CADViewerXEvents_OnSelectBoxEvent e);
    public delegate void _CADViewerXEvents_OnObjectClickedEventHandler(object sender, _CADViewerXEvents_OnObjectClickedEvent e);
    public delegate void _CADViewerXEvents_OnViewClickedEventHandler(object sender, _CADViewerXEvents_OnViewClickedEvent e);
    public delegate void _CADViewerXEvents_OnFileOpenReadyEventHandler(object sender, _CADViewerXEvents_OnFileOpenReadyEvent e);

    /// <summary>
    /// In each argument class, the constructor copies the event's parameters into public fields of
    /// the same names, in the order the event interface declares them.
    /// </summary>
    public class _CADViewerXEvents_OnFileOpenEvent
    {
        public string displayString;
        public _CADViewerXEvents_OnFileOpenEvent(string displayString) { this.displayString = displayString; }
    }

    /// <summary>
    /// Both values are passed through exactly as the control reports them; nothing here checks or
    /// scales them.
    /// </summary>
    public class _CADViewerXEvents_OnFileProgressEvent
    {
        public int percent;
        public int progressPos;
        public _CADViewerXEvents_OnFileProgressEvent(int percent, int progressPos) { this.percent = percent; this.progressPos = progressPos; }
    }

    public class _CADViewerXEvents_OnSelectBoxEvent
    {
        public string boxValue;
        public _CADViewerXEvents_OnSelectBoxEvent(string boxValue) { this.boxValue = boxValue; }
    }

    /// <summary>
    /// The object type and key id stay plain integers here; nothing in this host maps them to
    /// entities.
    /// </summary>
    public class _CADViewerXEvents_OnObjectClickedEvent
    {
        public int objType;
        public int objKeyId;
        public _CADViewerXEvents_OnObjectClickedEvent(int objType, int objKeyId) { this.objType = objType; this.objKeyId = objKeyId; }
    }

    public class _CADViewerXEvents_OnViewClickedEvent
    {
        public double x;
        public double y;
        public _CADViewerXEvents_OnViewClickedEvent(double x, double y) { this.x = x; this.y = y; }
    }

    public class _CADViewerXEvents_OnFileOpenReadyEvent
    {
        public string dwgFile;
        public _CADViewerXEvents_OnFileOpenReadyEvent(string dwgFile) { this.dwgFile = dwgFile; }
    }

    /// <summary>
    /// Windows Forms host of the CADViewerX control. Every method forwards to the control once it is
    /// created (hosted on a window); before that it throws InvalidActiveXStateException.
    /// </summary>
    public class AxCADViewerX : AxHost
    {
        /// <summary>
        /// AttachInterfaces sets this. It stays null until the control has been created, and Ocx
        /// checks it before every forwarding call.
        /// </summary>
        private CADViewerXLib._CADViewerX ocx;
        /// <summary>
        /// The sink object built over this host in CreateSink; keeping it in a field keeps it
        /// referenced while the connection is open.
        /// </summary>
        private AxCADViewerXEventMulticaster eventMulticaster;
        /// <summary>
        /// The connection between the control's event source and the sink. DetachSink disconnects
        /// it, and it stays unassigned if CreateSink fails.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The class id comes from the config setting. When the setting is missing, the empty
        /// GUID's text is passed to AxHost instead.
        /// </summary>
        public AxCADViewerX() : base(ConfigurationManager.AppSettings["CADViewerX.Clsid"] ?? Guid.Empty.ToString())
        {
        }

        /// <summary>
        /// Each event is raised only through its internal RaiseOn method below; with no handler
        /// attached, raising does nothing.
        /// </summary>
        public event _CADViewerXEvents_OnFileOpenEventHandler OnFileOpen;
        public event _CADViewerXEvents_OnFileProgressEventHandler OnFileProgress;
        public event _CADViewerXEvents_OnSelectBoxEventHandler OnSelectBox;
        public event EventHandler OnInit;
        public event _CADViewerXEvents_OnObjectClickedEventHandler OnObjectClicked;
        public event _CADViewerXEvents_OnViewClickedEventHandler OnViewClicked;
        public event _CADViewerXEvents_OnFileOpenReadyEventHandler OnFileOpenReady;

        /// <summary>
        /// AxHost calls this once the control object exists. The explicit cast to the control's
        /// interface throws if the created object does not implement it.
        /// </summary>
        protected override void AttachInterfaces()
        {
            ocx = (CADViewerXLib._CADViewerX)GetOcx();
        }

        /// <summary>
        /// Hooks the sink to the control's connection point for the event interface. An exception
        /// in either step is caught and ignored, so the control still works but no events reach
        /// this host.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxCADViewerXEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(CADViewerXLib._CADViewerXEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The null-conditional call covers a sink that was never connected, and an exception while
        /// disconnecting is also ignored.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie?.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Guards every forwarding method: name is the caller's member name and goes into the
        /// exception. For example, OpenFile called before the control is created throws naming
        /// OpenFile instead of dereferencing a null.
        /// </summary>
        private CADViewerXLib._CADViewerX Ocx(string name)
        {
            if (ocx == null)
            {
                throw new InvalidActiveXStateException(name, ActiveXInvokeKind.MethodInvoke);
            }
            return ocx;
        }

        /// <summary>
        /// Each method passes its arguments unchanged to the control method of the same name and
        /// returns that method's result as is. The integer results are the control's own codes and
        /// are not interpreted here.
        /// </summary>
        public virtual int OpenFile(string fileName) => Ocx(nameof(OpenFile)).OpenFile(fileName);
        public virtual int Save() => Ocx(nameof(Save)).Save();
        public virtual int SaveAsDwg(string dwgName) => Ocx(nameof(SaveAsDwg)).SaveAsDwg(dwgName);
        public virtual int PrintToPDF(int nPaper, int nDirect, int nColor, int nLayout, string dwgFile, string pdfFile, string autor) => Ocx(nameof(PrintToPDF)).PrintToPDF(nPaper, nDirect, nColor, nLayout, dwgFile, pdfFile, autor);
        /// <summary>
        /// Returns the control's string result without checking it.
        /// </summary>
        public virtual string PrintToPng(string dwgFile, string savePath, int imgWidth, int imgHeight) => Ocx(nameof(PrintToPng)).PrintToPng(dwgFile, savePath, imgWidth, imgHeight);
        public virtual int DoPrint() => Ocx(nameof(DoPrint)).DoPrint();
        public virtual int ZoomIn() => Ocx(nameof(ZoomIn)).ZoomIn();
        public virtual int ZoomOut() => Ocx(nameof(ZoomOut)).ZoomOut();
        public virtual int ZoomAll() => Ocx(nameof(ZoomAll)).ZoomAll();
        public virtual int LayerMgr() => Ocx(nameof(LayerMgr)).LayerMgr();
        public virtual int MarkSelEnt() => Ocx(nameof(MarkSelEnt)).MarkSelEnt();
        public virtual int Dolly() => Ocx(nameof(Dolly)).Dolly();
        public virtual int MarkLine() => Ocx(nameof(MarkLine)).MarkLine();
        public virtual int MarkRect() => Ocx(nameof(MarkRect)).MarkRect();
        public virtual int MarkPLine() => Ocx(nameof(MarkPLine)).MarkPLine();
        public virtual int MarkPen() => Ocx(nameof(MarkPen)).MarkPen();
        public virtual int MarkCircle() => Ocx(nameof(MarkCircle)).MarkCircle();
        public virtual int MarkText() => Ocx(nameof(MarkText)).MarkText();
        public virtual int MarkMText() => Ocx(nameof(MarkMText)).MarkMText();
        public virtual int DistTool() => Ocx(nameof(DistTool)).DistTool();
        public virtual int AreaTool() => Ocx(nameof(AreaTool)).AreaTool();
        public virtual int ExecuteAction(string cmdName) => Ocx(nameof(ExecuteAction)).ExecuteAction(cmdName);
        public virtual int SetBackgroundColor(int red, int green, int blue) => Ocx(nameof(SetBackgroundColor)).SetBackgroundColor(red, green, blue);
        public virtual int FindLocation(string keyWord) => Ocx(nameof(FindLocation)).FindLocation(keyWord);
        /// <summary>
        /// Like PrintToPng, the string result is the control's own and is passed back untouched.
        /// </summary>
        public virtual string SetWaterMark(string waterMark) => Ocx(nameof(SetWaterMark)).SetWaterMark(waterMark);

        /// <summary>
        /// The null-conditional Invoke reads the event field once, so raising with no subscribers
        /// does nothing. The sender and argument object are passed on as received, not replaced
        /// with this host.
        /// </summary>
        internal void RaiseOnOnFileOpen(object sender, _CADViewerXEvents_OnFileOpenEvent e) => OnFileOpen?.Invoke(sender, e);
        internal void RaiseOnOnFileProgress(object sender, _CADViewerXEvents_OnFileProgressEvent e) => OnFileProgress?.Invoke(sender, e);
        internal void RaiseOnOnSelectBox(object sender, _CADViewerXEvents_OnSelectBoxEvent e) => OnSelectBox?.Invoke(sender, e);
        /// <summary>
        /// OnInit carries no data, so it takes a plain EventArgs.
        /// </summary>
        internal void RaiseOnOnInit(object sender, EventArgs e) => OnInit?.Invoke(sender, e);
        internal void RaiseOnOnObjectClicked(object sender, _CADViewerXEvents_OnObjectClickedEvent e) => OnObjectClicked?.Invoke(sender, e);
        internal void RaiseOnOnViewClicked(object sender, _CADViewerXEvents_OnViewClickedEvent e) => OnViewClicked?.Invoke(sender, e);
        internal void RaiseOnOnFileOpenReady(object sender, _CADViewerXEvents_OnFileOpenReadyEvent e) => OnFileOpenReady?.Invoke(sender, e);
    }
}
