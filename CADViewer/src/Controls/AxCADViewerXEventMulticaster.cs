/*
 * Receives events from the COM control through the _CADViewerXEvents sink interface and relays
 * each one to the owning AxCADViewerX wrapper. Each handler packs its COM arguments into an
 * event-args object and calls the parent's matching Raise method, passing the parent as sender so
 * subscribers see the wrapper rather than this sink.
 */
using System;
using System.Runtime.InteropServices;

namespace CADViewer.Controls
{
    /// <summary>
    /// With ClassInterfaceType.None, COM reaches this object only through the events interface it
    /// implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCADViewerXEventMulticaster : CADViewerXLib._CADViewerXEvents
    {
        /// <summary>
        /// Set once by the constructor and used by every handler, so a null parent makes each event
        /// throw NullReferenceException.
        /// </summary>
        private AxCADViewerX parent;

        public AxCADViewerXEventMulticaster(AxCADViewerX parent)
        {
            this.parent = parent;
        }

        public virtual void OnFileOpen(String displayString)
        {
            _CADViewerXEvents_OnFileOpenEvent __e = new _CADViewerXEvents_OnFileOpenEvent(displayString);
            parent.RaiseOnOnFileOpen(parent, __e);
        }

        public virtual void OnFileProgress(int percent, int progressPos)
        {
            // Both values pass through unchanged, with no range check here.
            _CADViewerXEvents_OnFileProgressEvent __e = new _CADViewerXEvents_OnFileProgressEvent(percent, progressPos);
            parent.RaiseOnOnFileProgress(parent, __e);
        }

        public virtual void OnSelectBox(String boxValue)
        {
            _CADViewerXEvents_OnSelectBoxEvent __e = new _CADViewerXEvents_OnSelectBoxEvent(boxValue);
            parent.RaiseOnOnSelectBox(parent, __e);
        }

        public virtual void OnInit()
        {
            // OnInit has no arguments, so a plain EventArgs is enough.
            System.EventArgs __e = new System.EventArgs();
            parent.RaiseOnOnInit(parent, __e);
        }

        public virtual void OnObjectClicked(int objType, int objKeyId)
        {
            _CADViewerXEvents_OnObjectClickedEvent __e = new _CADViewerXEvents_OnObjectClickedEvent(objType, objKeyId);
            parent.RaiseOnOnObjectClicked(parent, __e);
        }

        public virtual void OnViewClicked(double x, double y)
        {
            _CADViewerXEvents_OnViewClickedEvent __e = new _CADViewerXEvents_OnViewClickedEvent(x, y);
            parent.RaiseOnOnViewClicked(parent, __e);
        }

        public virtual void OnFileOpenReady(String dwgFile)
        {
            _CADViewerXEvents_OnFileOpenReadyEvent __e = new _CADViewerXEvents_OnFileOpenReadyEvent(dwgFile);
            parent.RaiseOnOnFileOpenReady(parent, __e);
        }
    }
}
