// Stand-in for HandyControl's XAML namespace: maps the URI the views use (xmlns:hc) to the stand-in's namespaces.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]
[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Interactivity")]
