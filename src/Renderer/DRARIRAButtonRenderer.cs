/*
 * Replaces the UWP rendering of every Xamarin.Forms Button, registered through the assembly-level
 * ExportRenderer attribute, by swapping the native control's template for one parsed from inline
 * XAML. When an element is attached, OnElementChanged inspects the native button's content: an
 * Image gets the icon template, anything else gets the text template, and the chosen template is
 * applied at once. Both templates draw a rounded face over a darker offset shadow and recolor the
 * face per visual state. Two further builders produce a flat presenter template and a push-down
 * template that moves the face onto its shadow while pressed.
 */
using AssetDeskMobilePlus.UWP.Renderer;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Xamarin.Forms.Platform.UWP;
using Xamarin.Forms.Shapes;
using Color = Xamarin.Forms.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Button), typeof(DRARIRAButtonRenderer))]
namespace AssetDeskMobilePlus.UWP.Renderer;

/// <summary>
/// Its only override runs when an element is attached, so all later property changes go through the
/// base ButtonRenderer's handling.
/// </summary>
public sealed class DRARIRAButtonRenderer : ButtonRenderer
{
	/// <summary>
	/// The template is picked once per attached element; if the button's content changes later,
	/// nothing in this class re-runs the choice.
	/// </summary>
	protected sealed override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
	{
		// The base call must run first: it creates the native button on first attach, so Control
		// and its Content are only meaningful after it returns.
		base.OnElementChanged(e);
		var control = Control;
		// With no native control there is nothing to template, so the method leaves without
		// touching anything.
		if (control == null)
		{
			return; 
		}
		// Exact type comparison: only content whose runtime type is precisely the UWP Image counts
		// as an icon, so a subclass of Image, a panel holding an image, or null content all fall
		// through to the text template.
		if(control.Content != null && control.Content.GetType() == typeof(Windows.UI.Xaml.Controls.Image))
		{
			// The icon template shows the content through a ContentPresenter with no TextBlock of
			// its own, so the Image stays visible.
			control.Template = GetIconButtonTemplate();
		}
		else
		{
			// The text template renders Content through a bound TextBlock; every non-image case,
			// including a plain string caption, lands here.
			control.Template = GetDefaultButtonTemplate();

		}
		// Builds the new template's visual tree now rather than on the next layout pass, so named
		// parts such as border and textblock exist once this method returns.
		control.ApplyTemplate();

	}

	/// <summary>
	/// Builds the text button template. Its inner grid has three rows sized 1:7:1; the shadow (a
	/// Background-colored border under a 25% black overlay) fills rows 1–2 and the face fills rows
	/// 0–1, so a strip of shadow shows below the face. For a 45 px tall button the rows are 5, 35
	/// and 5 px, the face spans 0–40 and the shadow 5–45, leaving a 5 px shadow band at the bottom.
	/// </summary>
	private ControlTemplate GetDefaultButtonTemplate()
	{

		// Each call parses the XAML afresh, giving every button its own template object; malformed
		// markup or another root element makes the load or the cast throw here. While a
		// CommonStates state is active, its zero-time keyframes set the border's brush and
		// background to a fixed color per state, taking precedence over the TemplateBinding to
		// Background; Disabled also changes the textblock foreground. The x:Name values border and
		// textblock must match the Storyboard.TargetName entries. The TextBlock's Text binds to
		// the button's Content, so the caption comes from that property.
		var template = (ControlTemplate) XamlReader.Load(@"<ControlTemplate  xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
            xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
            <Grid>
                    <VisualStateManager.VisualStateGroups>
                       <VisualStateGroup x:Name=""CommonStates"">
                            <VisualState x:Name=""Normal"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF85CB92""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF85CB92""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""Pressed"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF0F9B29""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF0F9B29""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""PointerOver"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#56AC66""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#56AC66""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""Disabled"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FFA6AEA8""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FFA6AEA8""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Foreground"" Storyboard.TargetName=""textblock"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF6E6E6E""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                        </VisualStateGroup>
                    </VisualStateManager.VisualStateGroups>
                    <Grid>
                        <Grid.RowDefinitions>
                            <RowDefinition/>
                            <RowDefinition Height=""7*""/>
                            <RowDefinition/>
                        </Grid.RowDefinitions>
                        <Grid Margin=""0"" Grid.RowSpan=""2"" Grid.Row=""1"">
                            <Border
                                    BorderBrush=""{TemplateBinding Background}""
                                    BorderThickness=""1""
                                    CornerRadius=""6""
                                    Background=""{TemplateBinding Background}""/>
                            <Border Background=""Black"" Opacity=""0.25"" BorderBrush=""Black"" CornerRadius=""6""/>
                        </Grid>
                        <Grid x:Name=""grid"" Margin=""0"" Grid.Row=""0"" Grid.RowSpan=""2"">
                            <Border
                                x:Name=""border""
                                BorderBrush=""{TemplateBinding Background}""
                                BorderThickness=""1""
                                CornerRadius=""6""
                                Background=""{TemplateBinding Background}""/>

                            <ContentPresenter>
                                <TextBlock
                                    x:Name=""textblock""
                                    FontFamily=""{TemplateBinding FontFamily}""
                                    SelectionHighlightColor=""{TemplateBinding Foreground}""
                                    FontSize=""{TemplateBinding FontSize}""
                                    Foreground=""{TemplateBinding Foreground}""
                                    HorizontalAlignment=""Center""
                                    VerticalAlignment=""Center""
                                    Height=""Auto""
                                    Width=""Auto""
                                    Text=""{Binding Content, RelativeSource={RelativeSource Mode=TemplatedParent}}""/>
                            </ContentPresenter>
                        </Grid>
                   </Grid>
                </Grid>
          </ControlTemplate>");
		return template;
	}
	/// <summary>
	/// Builds the icon variant with the same 1:7:1 face-over-shadow layout and state colors, except
	/// that Normal carries no storyboard, so the face shows the bound Background until another
	/// state is entered and reverts to it on returning to Normal, and Disabled changes only the
	/// border because there is no textblock.
	/// </summary>
	private ControlTemplate GetIconButtonTemplate()
	{

		// The ContentPresenter gets no explicit content, unlike the text template, and takes the
		// button's border, padding and alignment through TemplateBindings; AccessibilityView Raw
		// keeps it out of the automation tree's control and content views, so assistive tools
		// report the button itself.
		var template = (ControlTemplate) XamlReader.Load(@"<ControlTemplate  xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
            xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
            <Grid>
                    <VisualStateManager.VisualStateGroups>
                       <VisualStateGroup x:Name=""CommonStates"">
                            <VisualState x:Name=""Normal"">
                            </VisualState>
                            <VisualState x:Name=""Pressed"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF0F9B29""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FF0F9B29""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""PointerOver"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#56AC66""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#56AC66""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""Disabled"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""BorderBrush"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FFA6AEA8""/>
                                    </ObjectAnimationUsingKeyFrames>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""Background"" Storyboard.TargetName=""border"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"" Value=""#FFA6AEA8""/>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                        </VisualStateGroup>
                    </VisualStateManager.VisualStateGroups>
                    <Grid>
                        <Grid.RowDefinitions>
                            <RowDefinition/>
                            <RowDefinition Height=""7*""/>
                            <RowDefinition/>
                        </Grid.RowDefinitions>
                        <Grid Margin=""0"" Grid.RowSpan=""2"" Grid.Row=""1"">
                            <Border
                                    BorderBrush=""{TemplateBinding Background}""
                                    BorderThickness=""1""
                                    CornerRadius=""6""
                                    Background=""{TemplateBinding Background}""/>
                            <Border Background=""Black"" Opacity=""0.25"" BorderBrush=""Black"" CornerRadius=""6""/>
                        </Grid>
                        <Grid x:Name=""grid"" Margin=""0"" Grid.Row=""0"" Grid.RowSpan=""2"">
                            <Border
                                x:Name=""border""
                                BorderBrush=""{TemplateBinding Background}""
                                BorderThickness=""1""
                                CornerRadius=""6""
                                Background=""{TemplateBinding Background}""/>

                           <ContentPresenter x:Name=""ContentPresenter"" 
                                BorderBrush=""{TemplateBinding BorderBrush}"" 
                                CornerRadius=""6"" 
                                BorderThickness=""{TemplateBinding BorderThickness}"" 
                                Padding=""{TemplateBinding Padding}"" 
                                HorizontalContentAlignment=""{TemplateBinding HorizontalContentAlignment}"" 
                                VerticalContentAlignment=""{TemplateBinding VerticalContentAlignment}"" 
                                AutomationProperties.AccessibilityView=""Raw""/>
                        </Grid>
                   </Grid>
                </Grid>
          </ControlTemplate>");
		return template;
	}


	/// <summary>
	/// Builds a flat template with no visual states: a grid painted with the button's Background
	/// around a rounded ContentPresenter, so pressing or hovering changes no color and no shadow is
	/// drawn.
	/// </summary>
	private ControlTemplate GetPlainButtonTemplate()
	{

		// The corner radius is fixed at 6 here, while border brush, thickness, padding and
		// alignment follow the button's own properties.
		var controlTemplate = (ControlTemplate) XamlReader.Load(@"<ControlTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                            xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
                    <Grid x:Name=""RootGrid"" Background=""{TemplateBinding Background}"">

                           <ContentPresenter x:Name=""ContentPresenter"" 
                                BorderBrush=""{TemplateBinding BorderBrush}"" 
                                CornerRadius=""6"" 
                                BorderThickness=""{TemplateBinding BorderThickness}"" 
                                Padding=""{TemplateBinding Padding}"" 
                                HorizontalContentAlignment=""{TemplateBinding HorizontalContentAlignment}"" 
                                VerticalContentAlignment=""{TemplateBinding VerticalContentAlignment}"" 
                                AutomationProperties.AccessibilityView=""Raw""/>
                    </Grid>
                </ControlTemplate>");
		return controlTemplate;
	}
	/// <summary>
	/// Builds a push-down template that reuses the 1:7:1 face-over-shadow layout and the
	/// Content-bound TextBlock of the text template, but has no color changes and no Disabled
	/// state.
	/// </summary>
	private ControlTemplate GetPushDownButtonTemplate()
	{
		// In Pressed, a keyframe sets the face grid's attached Grid.Row to 1, so the face moves
		// down one star row onto rows 1–2 and covers the shadow exactly; on a 45 px button the
		// face shifts from 0–40 to 5–45. Going to Normal or PointerOver, which have no
		// storyboards, drops the animation and restores Grid.Row 0. The x:Name grid must match the
		// Storyboard.TargetName, and the value is written as an x:Int32 element so the keyframe
		// carries an integer for the integer Grid.Row property.
		var controlTemplate = (ControlTemplate) XamlReader.Load(@"<ControlTemplate  xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
            xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
            <Grid>
                    <VisualStateManager.VisualStateGroups>
                        <VisualStateGroup x:Name=""CommonStates"">
                            <VisualState x:Name=""Normal""/>
                            <VisualState x:Name=""Pressed"">
                                <Storyboard>
                                    <ObjectAnimationUsingKeyFrames Storyboard.TargetProperty=""(Grid.Row)"" Storyboard.TargetName=""grid"">
                                        <DiscreteObjectKeyFrame KeyTime=""0"">
                                            <DiscreteObjectKeyFrame.Value>
                                                <x:Int32>1</x:Int32>
                                            </DiscreteObjectKeyFrame.Value>
                                        </DiscreteObjectKeyFrame>
                                    </ObjectAnimationUsingKeyFrames>
                                </Storyboard>
                            </VisualState>
                            <VisualState x:Name=""PointerOver""/>
                        </VisualStateGroup>
                    </VisualStateManager.VisualStateGroups>
                    <Grid>
                        <Grid.RowDefinitions>
                            <RowDefinition/>
                            <RowDefinition Height=""7*""/>
                            <RowDefinition/>
                        </Grid.RowDefinitions>
                        <Grid Margin=""0"" Grid.RowSpan=""2"" Grid.Row=""1"">
                            <Border
                                    BorderBrush=""{TemplateBinding Background}""
                                    BorderThickness=""1""
                                    CornerRadius=""6""
                                    Background=""{TemplateBinding Background}""/>
                            <Border Background=""Black"" Opacity=""0.25"" BorderBrush=""Black"" CornerRadius=""6""/>
                        </Grid>
                        <Grid x:Name=""grid"" Margin=""0"" Grid.Row=""0"" Grid.RowSpan=""2"">
                            <Border
                                BorderBrush=""{TemplateBinding Background}""
                                BorderThickness=""1""
                                CornerRadius=""6""
                                Background=""{TemplateBinding Background}""/>

                            <ContentPresenter>
                                <TextBlock
                                   FontFamily=""{TemplateBinding FontFamily}""
                                    SelectionHighlightColor=""{TemplateBinding Foreground}""
                                    FontSize=""{TemplateBinding FontSize}""
                                    Foreground=""{TemplateBinding Foreground}""
                                    HorizontalAlignment=""Center""
                                    VerticalAlignment=""Center""
                                    Height=""Auto""
                                    Width=""Auto""
                                    Text=""{Binding Content, RelativeSource={RelativeSource Mode=TemplatedParent}}""/>
                            </ContentPresenter>
                        </Grid>
                   </Grid>
                </Grid>
          </ControlTemplate>");
		return controlTemplate;
	}
}
