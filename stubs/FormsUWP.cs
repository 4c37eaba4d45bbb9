// Stand-in for Xamarin.Forms' UWP platform (Xamarin.Forms.Platform.UWP): Forms.Init registers the
// app's services and renderers, Platform creates renderers, and the base renderers for Button, Entry
// and Editor build plain native controls from their elements.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}
}

namespace Xamarin.Forms.Platform.UWP
{
	public static class Forms
	{
		/// <summary>
		/// Loads the assemblies that the calling app references, then registers their
		/// [assembly: Dependency] services and [assembly: ExportRenderer] renderers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Init()
		{
			foreach (var reference in Assembly.GetCallingAssembly().GetReferencedAssemblies())
			{
				Assembly.Load(reference);
			}
			Device.PlatformServices = new PlatformServices();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}
	}

	/// <summary>
	/// Runs everything at once on the calling thread; what needs the UWP host throws.
	/// </summary>
	sealed class PlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;
		public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
		public string RuntimePlatform => Device.UWP;
		public void BeginInvokeOnMainThread(Action action) => action();
		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
		public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
		public Color GetNamedColor(string name) => Color.Default;
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
		public Ticker CreateTicker() => throw new NotSupportedException();
		public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
		public void OpenUriAction(Uri uri) => throw new NotSupportedException();
		public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
		public void QuitApplication() => throw new NotSupportedException();
	}

	public interface IVisualElementRenderer : IRegisterable
	{
		UIElement ContainerElement { get; }
		VisualElement Element { get; }
		void SetElement(VisualElement element);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public class Platform
	{
		static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

		public static IVisualElementRenderer GetRenderer(VisualElement element)
		{
			return (IVisualElementRenderer)element.GetValue(RendererProperty);
		}

		/// <summary>
		/// Creates the registered renderer, or a plain one, and puts its container under the
		/// container of the element's parent, rendering the parent first where it has none.
		/// </summary>
		public static IVisualElementRenderer CreateRenderer(VisualElement element)
		{
			var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element) ?? new VisualElementRenderer<VisualElement, UIElement>();
			element.SetValue(RendererProperty, renderer);
			renderer.SetElement(element);
			if (element.Parent is VisualElement parent)
			{
				renderer.ContainerElement.Parent = (GetRenderer(parent) ?? CreateRenderer(parent)).ContainerElement;
			}
			return renderer;
		}
	}

	/// <summary>
	/// The renderer is the element's container; its native control is the container's child.
	/// </summary>
	public class VisualElementRenderer<TElement, TNativeElement> : UIElement, IVisualElementRenderer
		where TElement : VisualElement
		where TNativeElement : UIElement
	{
		public TElement Element { get; private set; }
		public TNativeElement Control { get; private set; }
		public UIElement ContainerElement => this;
		VisualElement IVisualElementRenderer.Element => Element;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
			{
				oldElement.PropertyChanged -= OnElementPropertyChanged;
			}
			Element = (TElement)element;
			Element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected void SetNativeControl(TNativeElement control)
		{
			control.Parent = this;
			Control = control;
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	/// <summary>
	/// The native button shows an Image when the Button has an ImageSource and no text, else its text.
	/// </summary>
	public class ButtonRenderer : VisualElementRenderer<Button, Windows.UI.Xaml.Controls.Button>
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null)
			{
				if (Control == null)
				{
					SetNativeControl(new Windows.UI.Xaml.Controls.Button());
				}
				UpdateContent();
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == Button.TextProperty.PropertyName || e.PropertyName == Button.ImageSourceProperty.PropertyName)
			{
				UpdateContent();
			}
		}

		void UpdateContent()
		{
			Control.Content = Element.ImageSource != null && string.IsNullOrEmpty(Element.Text) ? new Windows.UI.Xaml.Controls.Image() : Element.Text;
		}
	}

	/// <summary>
	/// The native TextBox follows the element's Text.
	/// </summary>
	public class InputViewRenderer<TElement> : VisualElementRenderer<TElement, TextBox> where TElement : InputView
	{
		protected override void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null)
			{
				if (Control == null)
				{
					SetNativeControl(new TextBox());
				}
				Control.Text = Element.Text;
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == InputView.TextProperty.PropertyName)
			{
				Control.Text = Element.Text;
			}
		}
	}

	public class EntryRenderer : InputViewRenderer<Entry>
	{
	}

	public class EditorRenderer : InputViewRenderer<Editor>
	{
	}
}
