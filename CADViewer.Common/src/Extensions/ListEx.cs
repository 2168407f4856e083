using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CADViewer.Common.Extensions
{
    public static class ListEx
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
