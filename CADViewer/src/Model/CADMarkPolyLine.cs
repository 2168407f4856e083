/*
 * Subclass of CADImport.CADPolyLine that adds no members or behaviour.
 */
namespace CADViewer.Model;

public class CADMarkPolyLine : CADImport.CADPolyLine {
	public CADMarkPolyLine()
		: base() {
	}
}
