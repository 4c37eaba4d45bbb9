// Stand-in for the Windows runtime's Windows.UI.Xaml: elements that know their parent and z-index,
// controls that take a template, and a XAML reader that parses templates.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
	public class DependencyObject
	{
	}

	public class UIElement : DependencyObject
	{
		internal DependencyObject Parent;
		internal int ZIndex;
	}
}

namespace Windows.UI.Xaml.Media
{
	public static class VisualTreeHelper
	{
		public static DependencyObject GetParent(DependencyObject reference)
		{
			return (reference as UIElement)?.Parent;
		}
	}
}

namespace Windows.UI.Xaml.Controls
{
	public static class Canvas
	{
		public static void SetZIndex(UIElement element, int value)
		{
			element.ZIndex = value;
		}

		public static int GetZIndex(UIElement element)
		{
			return element.ZIndex;
		}
	}

	public sealed class ControlTemplate
	{
		internal ControlTemplate(XElement root)
		{
			Root = root;
		}

		/// <summary>
		/// The parsed template.
		/// </summary>
		public XElement Root { get; }
	}

	public class Control : UIElement
	{
		public ControlTemplate Template { get; set; }

		/// <summary>
		/// The x:Name of each part that the last ApplyTemplate built.
		/// </summary>
		public IReadOnlyList<string> TemplateParts { get; private set; } = new string[0];

		public bool ApplyTemplate()
		{
			if (Template == null)
			{
				return false;
			}
			TemplateParts = Template.Root.Descendants().Attributes(Markup.XamlReader.XamlNamespace + "Name").Select(name => name.Value).ToList();
			return true;
		}
	}

	public class ContentControl : Control
	{
		public object Content { get; set; }
	}

	public class Button : ContentControl
	{
	}

	public class Image : UIElement
	{
	}

	public class TextBox : Control
	{
		public string Text { get; set; }
	}
}

namespace Windows.UI.Xaml.Markup
{
	public static class XamlReader
	{
		internal static readonly XNamespace PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
		internal static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

		/// <summary>
		/// Parses a ControlTemplate in the default XAML namespace; malformed XAML throws.
		/// </summary>
		public static object Load(string xaml)
		{
			var root = XElement.Parse(xaml);
			if (root.Name != PresentationNamespace + "ControlTemplate")
			{
				throw new XmlException("Only a ControlTemplate in the default XAML namespace can be loaded, not " + root.Name + ".");
			}
			return new ControlTemplate(root);
		}
	}
}
