using Assets;
using GeneticRTS.Elements;
using GeneticRTS.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Shapes;


namespace GeneticRTS.GameStates
{
	// This class manages the building of base defenses.
	public class BuildBase : IGameState
	{
		// Base defense elements and their graphics overlays.
		private GameBase hGameBase;
		private Dictionary<DefendingElement, UIProxy> vElements;
		
		// Graphics static components:
		//  - CombindedGeometry of 2 rectangles that represent placement area on screen.
		//  - Pen used for dashing lines and a static constructor for setting up the Pen.
		private static CombinedGeometry hPlacementPath;
		private static Pen dashPen;
		
		static BuildBase()
		{
			// The placement area is the outer square from 12 to 88 minus the inner square from 32
			// to 68, in vector-space units. Exclude makes it a ring, so the middle around the
			// tower at (50,50) can never hold a defense.
			RectangleGeometry rectOut = new RectangleGeometry(new Rect(UIProxy.RsFromVs(new Point(12.0, 12.0)), UIProxy.RsFromVs(new Point(88.0, 88.0))));
			RectangleGeometry rectIn = new RectangleGeometry(new Rect(UIProxy.RsFromVs(new Point(32.0, 32.0)), UIProxy.RsFromVs(new Point(68.0, 68.0))));
			hPlacementPath = new CombinedGeometry(rectOut, rectIn);
			hPlacementPath.GeometryCombineMode = GeometryCombineMode.Exclude;
			
			dashPen = new Pen(Brushes.White, 3.0);
			// Dash lengths are multiples of the pen thickness, so {2,2} with thickness 3 gives
			// 6-unit dashes and 6-unit gaps, shifted by an offset of 2.
			dashPen.DashStyle = new DashStyle(new double[] { 2, 2 }, 2);			
		}
		
		// UIElements that are manipulated by event handlers.
		// They have to be global because they are not statically accessible from the event handlers.
		private RadioButton hButtPointer;
		private RadioButton hButtCannon;
		private RadioButton hButtSamCannon;
		private Button hButtDone;
		private TextBlock hPointsText;
		
		// Currently selected defense item (radio buttons), indicates what to place where.
		private DefendingElement hTempElement;
		
		// Selected Defense element being displayed on screen and its UIProxy
		private DefendingElement hSelectedElement;
		private UIProxy hTempProxy;
		
		// Delegates to the event handlers.
		private MouseEventHandler mouseMoveHandler;
		private MouseButtonEventHandler mouseClickHandler;
		private KeyEventHandler keyboardKeyHandler;
		private System.Windows.Threading.DispatcherTimer hResetTimer;
		
		// Constructor.
		public BuildBase(Canvas canvas, Panel panel, GameBase theBase) : base(canvas, panel)
		{
			hGameBase = theBase;
			
			// Build the status panel.
			InitStatusPanel();

			// Create UIProxy in that standard state.
			vElements = new Dictionary<DefendingElement, UIProxy>(hGameBase.Defenses.Count);
			foreach (DefendingElement element in hGameBase.Defenses)
			{
				// Each placed element is its own dictionary key, so the same instance must never
				// be added twice.
				vElements.Add(element, new UIProxy(hCanvas, element.ConstructGraphics(), element.Position));
			}
			
			// Draw the tower in its default position.
			// It does not have ZIndex set yet so it will render it on top of all the elements.
			new UIProxy(hCanvas, hGameBase.GetGraphics(), new Point(50, 50));
			
			// Intialise invisible temp proxy.
			hTempProxy = new UIProxy(hCanvas, null, new Point());
			hTempProxy.Visible = false;
			
			// Add new path canvas for rendering the placement area.
			Path path = new Path();
			path.Data = hPlacementPath;
			path.Fill = Brushes.DarkBlue;
			path.Opacity = 0.35;
			// Int32.MinValue keeps the placement area below every other child, so it never hides
			// elements or takes their clicks.
			Panel.SetZIndex(path, Int32.MinValue);
			hCanvas.Children.Add(path);

			RegisterHandlers();
		}
		
				
		private void RegisterHandlers()
		{
			// Add handlers to respond to user input.
			hCanvas.Background = Brushes.Transparent;
			
			// The delegate instances are kept so DeregisterHandlers can remove exactly the same
			// ones.
			hCanvas.MouseMove += mouseMoveHandler = new MouseEventHandler(Canvas_MouseMove);
			hCanvas.MouseUp += mouseClickHandler = new MouseButtonEventHandler(Canvas_MouseUp);
			( (IPage)((Grid)hCanvas.Parent).Parent ).KeyUp += keyboardKeyHandler = new KeyEventHandler(Canvas_KeyUp);
		}
		
		private void DeregisterHandlers()
		{
			// Remove input handlers
			hCanvas.MouseMove -= mouseMoveHandler;
			hCanvas.MouseUp -= mouseClickHandler;
			( (IPage)((Grid)hCanvas.Parent).Parent ).KeyUp -= keyboardKeyHandler;
		}
		
		// Initialises hStatusPanel.
		private void InitStatusPanel()
		{
			// Organise into a grid.
			Grid stat = new Grid();
			RowDefinition row;
			
			row = new RowDefinition();
			row.Height = new GridLength(80.0);
			stat.RowDefinitions.Add(row);
			
			row = new RowDefinition();
			stat.RowDefinitions.Add(row);
			
			row = new RowDefinition();
			row.Height = new GridLength(50.0);
			stat.RowDefinitions.Add(row);
			
			ColumnDefinition coll;
			
			coll = new ColumnDefinition();
			stat.ColumnDefinitions.Add(coll);
			
			coll = new ColumnDefinition();
			coll.Width = new GridLength(110.0);
			stat.ColumnDefinitions.Add(coll);
			
			hStatusPanel.Children.Add(stat);
						
			// On top, add the 'progress' display.
			Grid progr = new Grid();
			progr.Margin = new Thickness(10);
			
				Border progrBorder = new Border();
				progrBorder.Style = ResourceLoader.LoadBorderStyle();
				progrBorder.Background = Brushes.Yellow;
				progrBorder.Opacity = 0.5;
				progr.Children.Add(progrBorder);

				hPointsText = new TextBlock();
				hPointsText.FontFamily = new FontFamily("Arial black, Arial");
				hPointsText.FontSize = 30.0;
				hPointsText.FontWeight = FontWeights.Bold;
				hPointsText.HorizontalAlignment = HorizontalAlignment.Center;
				hPointsText.VerticalAlignment = VerticalAlignment.Center;
				hPointsText.Text = hGameBase.ConstructionPoints.ToString();
				progr.Children.Add(hPointsText);

			Grid.SetRow(progr, 0);
			Grid.SetColumn(progr, 1);
			stat.Children.Add(progr);

			// On the bottom of the panel, add other information and buttons.
			StackPanel butts = new StackPanel();
			butts.Orientation = Orientation.Horizontal;
			butts.HorizontalAlignment = HorizontalAlignment.Stretch;
			butts.VerticalAlignment = VerticalAlignment.Bottom;
			
				// Add a linear gradient to the area where buttons are.
				LinearGradientBrush buttsBackground = new LinearGradientBrush();
				buttsBackground.StartPoint = new Point(0, 0);
				buttsBackground.EndPoint = new Point(0, 1);
				// Yellow with alpha 0, so the gradient only fades in opacity from transparent at
				// the top to solid yellow at the bottom.
				Color c = new Color();
				c.A = 0;
				c.B = 0;
				c.G = 255;
				c.R = 255;
				buttsBackground.GradientStops.Add(new GradientStop(c, 0.0));
				buttsBackground.GradientStops.Add(new GradientStop(Colors.Yellow, 1.0));
				butts.Background = buttsBackground;
				
				hButtPointer = new RadioButton();
				Image imageArrow = new Image();
				imageArrow.Stretch = Stretch.None;
				imageArrow.Source = ResourceLoader.LoadImage("Arrow.png")[0];
				hButtPointer.Content = imageArrow;
				hButtPointer.Click += new RoutedEventHandler(buttPointer_Click);
				hButtPointer.IsChecked = true;
				butts.Children.Add(hButtPointer);
				
				hButtCannon = new RadioButton();
				hButtCannon.Content = ResourceLoader.LoadString("Builder_Cannon");
				hButtCannon.Click += new RoutedEventHandler(buttCannon_Click);
				hButtCannon.IsChecked = false;
				butts.Children.Add(hButtCannon);

				hButtSamCannon = new RadioButton();
				hButtSamCannon.Content = ResourceLoader.LoadString("Builder_Sam");
				hButtSamCannon.Click += new RoutedEventHandler(buttSAM_Click);
				hButtSamCannon.IsChecked = false;
				butts.Children.Add(hButtSamCannon);

				hButtDone = new Button();
				hButtDone.Content = ResourceLoader.LoadString("Builder_Done");
				hButtDone.Click += new RoutedEventHandler(buttOK_Click);
				butts.Children.Add(hButtDone);
				
			Grid.SetColumn(butts, 0);
			Grid.SetColumnSpan(butts, 2);
			Grid.SetRow(butts, 2);

			stat.Children.Add(butts);
		}
		
		// Moves the temporary element along with the mouse while inside the placement area.
		private void Canvas_MouseMove(Object sender, MouseEventArgs e)
		{
			Point pos = e.GetPosition(hCanvas);
			
			// Only allow to place in the area where... well, it makes sense to.
			if (hPlacementPath.FillContains(pos))
			{
				// Update only the position, never overlays or graphics...
				hTempProxy.Update(UIProxy.VsFromRs(pos), 0, 0);
			}
		}
		
		// Defines browsing and selecting tower defense elements that are in the
		// base.
		//
		// This function is also the brains of the whole element instantiation logic.
		// It also checks collisions with placed elements so that you can only select,
		// not pick up, put down, expell. ... well, you know what I mean.
		private void Canvas_MouseUp(Object sender, MouseButtonEventArgs e)
		{
			// The position should be the corner of UI element, still having to account for its dimensions.
			Point pos = e.GetPosition(hCanvas);
			
			// When a new defending element is ready to be placed:
			//  - That element has to be selected.
			//  - Within the box
			if ( (hTempElement != null)  &&  hPlacementPath.FillContains(pos) )
			{
				// This will show an ordained coordinate in VectorSpace.
				hTempElement.Position = UIProxy.VsFromRs(pos);
				// The points text below is refreshed only after Add, so it shows the base's total
				// after this placement.
				hGameBase.Add(hTempElement);
				
				// Create a new UIProxy, copy values from the hTempProxy.
				UIProxy proxy = new UIProxy(hTempProxy);
				proxy.PutToForeground();
				proxy.Opacity = 1.0;
				vElements.Add(hTempElement, proxy);
				
				hPointsText.Text = hGameBase.ConstructionPoints.ToString();
				
				// Automatically select another defense, but make sure it's a clone.
				SelectDefense((DefendingElement)(hTempElement.Clone()));
			}
			// when not placing the element:
			else
			{
				DefendingElement collidedElement = null;
				// The first proxy that reports a hit wins when elements overlap.
				foreach(KeyValuePair<DefendingElement, UIProxy> pair in vElements)
				{
					if (pair.Value.CheckCollision(pos))
					{
						collidedElement = pair.Key;
						break;
					}
				}
				
				// unselect current collision
				if (hSelectedElement != null)
				{
					vElements[hSelectedElement].Overlay = null;
					hSelectedElement = null;
				}
				
				// select new collision
				if (collidedElement != null)
				{
					hSelectedElement = collidedElement;
					UIProxy proxy = vElements[hSelectedElement];
					proxy.Overlay = CreateSelectionUIProxy(proxy.Size);
				}
				
			}
		}
		
		private void Canvas_KeyUp(Object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete  &&  hSelectedElement != null)
			{
				UIProxy p = vElements[hSelectedElement];
				// The fade-out runs on the proxy after it leaves the dictionary, so the element
				// can no longer be selected while it fades.
				p.FadeOut(0.4);
				vElements.Remove(hSelectedElement);
				hGameBase.Remove(hSelectedElement);
				
				hPointsText.Text = hGameBase.ConstructionPoints.ToString();
				hSelectedElement = null;
			}
		}
		
		
		// Define buttons... mmm...
		private void buttSAM_Click(Object sender, RoutedEventArgs e)
		{
			SelectDefense(new SamCannon(new Point()));
		}

		private void buttCannon_Click(Object sender, RoutedEventArgs e)
		{
			SelectDefense(new Cannon(new Point()));
		}
		
		private void buttPointer_Click(Object sender, RoutedEventArgs e)
		{
			SelectDefense(null);
		}

		// Creates an overlay element with the range displayed.
		private UIProxy CreateRangeUIProxy(double range)
		{
			// The range is converted from vector space to render space on each axis separately, so
			// the ellipse follows any difference in axis scale.
			Size r = UIProxy.RsFromVs(new Size(range, range));
			EllipseGeometry pathRange = new EllipseGeometry(new Point(0, 0), r.Width, r.Height);
			GeometryDrawing drawingRange = new GeometryDrawing(Brushes.DarkRed, dashPen, pathRange);
			DrawingImage imageRange = new DrawingImage(drawingRange);
			
			UIProxy result = new UIProxy(hCanvas, null, new Point());
			result.GraphicsStill = imageRange;
			
			return result;
		}
		
		// Similar to create range.
		private UIProxy CreateSelectionUIProxy(Size s)
		{
			RectangleGeometry path = new RectangleGeometry(new Rect(new Point(0,0), s));
			GeometryDrawing draw = new GeometryDrawing(null, dashPen, path);
			DrawingImage imageRange = new DrawingImage(draw);

			UIProxy result = new UIProxy(hCanvas, null, new Point());
			result.GraphicsStill = imageRange;
			
			return result;
		}

		// Supposedly, you just choose the defense you want by whatever means,
		// this function generates visual item that represents the defense and
		// selects it for building.
		private void SelectDefense(DefendingElement ele)
		{
			// If no element is meant to be selected, make the temp proxy invisible.
			if (ele == null)
			{
				// Pointer mode: clicks go to selection and nothing is placed.
				hTempElement = null;
				hTempProxy.Visible = false;
				return;
			}
			
			// If don't have sufficient currency for that defense,
			// make the temp proxy invisible
			// make the points text flash red.
			if (ele.Cost > hGameBase.ConstructionPoints)
			{
				hTempElement = null;
				hTempProxy.Visible = false;

				hPointsText.Foreground = Brushes.Red;
				// The timer is created on first use only. Calling Start again while it runs
				// restarts the 0.6 s interval.
				if (hResetTimer == null)
				{
					// Initialise the dispatcher timer.
					// Attach it to hCanvas so it gets the same context.
					// This will make sure the tick happens on the UI thread.
					hResetTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, hCanvas.Dispatcher);
					hResetTimer.Tick += new EventHandler(hResetTimer_Tick);
					hResetTimer.Interval = TimeSpan.FromSeconds(0.6);
				}
				hResetTimer.Start();
				
				return;
			}
			
			// If all conditions are met, proceed:
			hTempElement = ele;
			hTempProxy.Graphics = hTempElement.ConstructGraphics();
			hTempProxy.Overlay = CreateRangeUIProxy(hTempElement.Range);
			hTempProxy.Visible = true;
			hTempProxy.PutToForeground();
			// The preview is half transparent so it reads as not yet placed. Placed copies set
			// opacity back to 1.0.
			hTempProxy.Opacity = 0.5;
			hTempProxy.FadeIn(0.6);
			
		}
		
		private void hResetTimer_Tick(Object sender, EventArgs e)
		{
			// Stopping on the first tick makes the red flash a one-off that lasts 0.6 s.
			hResetTimer.Stop();
			hPointsText.Foreground = Brushes.Black;
		}
		
		
		// Call this to trigger the event and send notification about being completed.
		// Clear all the event handlers as well.
		private void buttOK_Click(Object sender, RoutedEventArgs e)
		{
			// Handlers are removed before signalling completion, so no input reaches this state
			// once it is closing.
			DeregisterHandlers();
			OnReadyToClose(new EventArgs());
		}
		
		
	}
}
