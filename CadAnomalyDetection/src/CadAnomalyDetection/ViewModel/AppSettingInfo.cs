/*
 * Plain settings holder: whether file association is on and which file formats are associated.
 */
using System.Collections.Generic;

namespace CadAnomalyDetection.ViewModel
{
    class AppSettingInfo
    {
        public AppSettingInfo()
        {
        }

        public bool IsAssociated { get; set; }

        public List<string> AssociatedFileFormat { get; set; }
    }
}
