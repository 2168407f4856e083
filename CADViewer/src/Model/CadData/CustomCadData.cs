/*
 * Serializable mark data: a type tag, the file's MD5, visibility and selection flags and an
 * optional nested item, plus an area subtype holding a rectangle, a center and a point list.
 */
using CADImport;
using System;
using System.Collections.Generic;


namespace CADViewer.Model.CadData
{
    [Serializable]
    public class CustomCadData
    {
        public CustomDataType DataType { get; set; }
        public string FileMD5 { get; set; }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visiable { get; set; } = true;

        public bool IsSelect { get; set; }

        public CustomCadData data { get; set; }
    }


    [Serializable]
    public class AreaMdimension : CustomCadData
    {
        public DRect DRect { get; set; }
        public DPoint Center{ get; set; }
        public List<DPoint> DPoints { get; set; }

    }

  
}
