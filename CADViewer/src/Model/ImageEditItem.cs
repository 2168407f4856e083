/*
 * Plain data item that pairs an icon string and title with an edit type.
 */
namespace CADViewer.Model;

public class ImageEditItem {
	public string Icon { get; set; }
	public string Title { get; set; }
	public Enums.ImageEditType ImageEditType { get; set; }
}
