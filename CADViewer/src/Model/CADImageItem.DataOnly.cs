/*
 * Holds one opened CAD file's view state: path and name, the mark and default-font switches and
 * the default style, which raise change notifications through ViewModelBase.Set, plus the mark
 * data per open, a slot for the original entities and an editor control.
 */
using CADImport;
using CADImport.CADImportControls;
using CADViewer.Common.Mvvm;
using CADViewer.Model.CadData;
using System.Collections.Generic;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Threading;


namespace CADViewer.Model
{
    public class CADImageItem : ViewModelBase
    {
       
        /// <summary>
        /// These two are plain properties and raise no change notification, unlike the ones below.
        /// </summary>
        public string FilePath { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// Marks start shown.
        /// </summary>
        private bool _IsShowMark= true;
        public bool IsShowMark
        {
            get
            {
                return _IsShowMark;
            }
            set
            {
                Set(nameof(IsShowMark), ref _IsShowMark, value, false);
            }
        }

        private bool _IsUseDefaultFont;
        /// <summary>
        /// 是否使用默认字体
        /// </summary>
        public bool IsUseDefaultFont
        {
            get { return _IsUseDefaultFont; }
            set { Set(nameof(IsUseDefaultFont), ref _IsUseDefaultFont, value, false); }
        }

        /// <summary>
        /// 当前默认的样式
        /// </summary>
        private CADEntityCollection _DefaultStyle;

        public CADEntityCollection DefaultStyle
        {
            get { return _DefaultStyle; }
            set
            {
                Set(nameof(DefaultStyle), ref _DefaultStyle, value, false);
            }
        }
        

        /// <summary>
        /// 记录每一次打开的标记数据
        /// </summary>
        public List<CustomCadData> CustomCadDatas { get; set; } = new List<CustomCadData>();

        /// <summary>
        /// 记录每一次打开时的原图
        /// </summary>
        public CADEntityCollection OriginalEntities { get; set; } = new CADEntityCollection();

        /// <summary>
        /// Each item builds its own editor when it is constructed, with the tools panel and status
        /// bar hidden, so creating an item also creates a control.
        /// </summary>
        public CADEditorControl CADEditor { get; set; } = new CADEditorControl() { ToolsPanelVisible = false, StatusBarPanelVisible = false};
       
        public CADViewer.Enums.FileSaveStatus FileSaveStatus { get; set; }


    }
}
