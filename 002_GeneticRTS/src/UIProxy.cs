/*
 * Draws one game object as an Image on a WPF canvas, mapping positions from a 100 by 100 vs space
 * to a 600 by 600 rs space and centring the image on that point. It plays multi-frame graphics off
 * one timer shared by all proxies and can chain an Overlay proxy. The overlay follows this proxy's
 * position, angle, opacity, visibility, z-order and fades. Each proxy is added to the canvas when
 * it is built, and Visible takes it off or puts it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace GeneticRTS
{
    public class UIProxy
    {
        /// <summary>
        /// One vs unit is 6 rs units on each axis, so vs (50, 25) maps to rs (300, 150).
        /// </summary>
        const double vsWidth = 100;
        const double vsHeight = 100;
        const double rsWidth = 600;
        const double rsHeight = 600;
        protected Canvas hCanvas;
        protected Image hUIElement;
        protected IList<ImageSource> vFrames;
        private int iCurrFrame;
        EventHandler hTimerTickHandler;
        private bool isLooping;
        private bool isVisible = true;
        private double _opacity = 1.0;

        public IList<ImageSource> Graphics
        {
            get { return vFrames; }
            // Calling Update with the stored position re-centres the image, since the new frames
            // can change its size.
            set { InitGraphics(value); Update(vsPosition, angle, 0.0); }
        }

        public ImageSource GraphicsStill
        {
            get { return vFrames[0]; }
            set
            {
                IList<ImageSource> vSingleFrame = new List<ImageSource>(1);
                vSingleFrame.Add(value);
                InitGraphics(vSingleFrame);
                Update(vsPosition, angle, 0.0);
            }
        }

        /// <summary>
        /// Null is ignored and the old frames stay. The list is stored, not copied. The image box
        /// takes the widest and tallest frame, truncated to int, so frames 30.7 and 24 wide give a
        /// width of 30.
        /// </summary>
        private void InitGraphics(IList<ImageSource> imgsource)
        {
            if (imgsource != null)
            {
                vFrames = imgsource;
                iCurrFrame = 0;
                hUIElement.Source = imgsource[0];

                int maxW = 0;
                int maxH = 0;
                foreach (ImageSource i in imgsource)
                {
                    maxW = (int)Math.Max(maxW, i.Width);
                    maxH = (int)Math.Max(maxH, i.Height);
                }
                hUIElement.Width = maxW;
                hUIElement.Height = maxH;

                hTransform.CenterX = imgsource[0].Width / 2.0;
                hTransform.CenterY = imgsource[0].Height / 2.0;
            }
        }


        public Size Size
        {
            get
            {
                return new Size(hUIElement.Width, hUIElement.Height);
            }
        }

        private RotateTransform hTransform;
        private Point vsPosition;
        private double angle;
        private UIProxy hOverlay;
        /// <summary>
        /// Static and started once by the static constructor at 100 ms, so every animated proxy
        /// advances together. It runs at Background priority, behind other dispatcher work.
        /// </summary>
        private static DispatcherTimer hTimer;

        static UIProxy()
        {
            hTimer = new DispatcherTimer(DispatcherPriority.Background);
            hTimer.Interval = TimeSpan.FromMilliseconds(100);
            hTimer.Start();
        }

        /// <summary>
        /// Shows frame 0 and, when there is more than one frame, subscribes TimerTick. The null
        /// check stops repeated Play calls from subscribing twice.
        /// </summary>
        public void Play()
        {
            iCurrFrame = 0;
            hUIElement.Source = vFrames[iCurrFrame];
            if (vFrames.Count > 1 && hTimerTickHandler == null)
            {
                hTimerTickHandler = new EventHandler(TimerTick);
                hTimer.Tick += hTimerTickHandler;
            }
        }

        public void Stop()
        {
            if (hTimerTickHandler != null)
            {
                hTimer.Tick -= hTimerTickHandler;
                hTimerTickHandler = null;
            }
        }

        /// <summary>
        /// Advances one frame per tick. Past the last frame, a looping proxy wraps to frame 0,
        /// while a non-looping one unsubscribes and keeps showing its last frame.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            iCurrFrame++;
            if (iCurrFrame >= vFrames.Count)
            {
                iCurrFrame = 0;
                if (isLooping)
                {
                    iCurrFrame = 0;
                }
                else
                {
                    hTimer.Tick -= hTimerTickHandler;
                    hTimerTickHandler = null;
                    return;
                }
            }
            hUIElement.Source = vFrames[iCurrFrame];
        }

        /// <summary>
        /// Gives each proxy a unique Name, which the fade storyboards target inside a shared name
        /// scope.
        /// </summary>
        static int cElement = 0;

        /// <summary>
        /// Each PutToForeground takes the next higher z and each PutToBackground the next lower, so
        /// the latest call wins: 1, 2, 3 going up and -1, -2 going down.
        /// </summary>
        static int cZHighest = 1, cZLowest = -1;

        public UIProxy(Canvas c, IList<ImageSource> frames, Point vsPosition, double angle)
        {
            hCanvas = c;
            hUIElement = new Image();
            hUIElement.Stretch = Stretch.None;

            hTransform = new RotateTransform();
            hUIElement.RenderTransform = hTransform;

            InitGraphics(frames);

            // required for animation
            hUIElement.Name = "uiproxy" + cElement++;

            hCanvas.Children.Add(hUIElement);

            Update(vsPosition, angle, 0.0);
        }
        public UIProxy(Canvas c, IList<ImageSource> frames, Point vsPosition) : this(c, frames, vsPosition, 0.0) { }

        /// <summary>
        /// The copy gets its own Image on the same canvas and shares the source's frame list. It
        /// also takes the source's looping, opacity, visibility, position and angle, but it has no
        /// overlay and its animation is not started.
        /// </summary>
        public UIProxy(UIProxy copy)
        {
            hCanvas = copy.hCanvas;
            hUIElement = new Image();
            hUIElement.Stretch = Stretch.None;

            hTransform = new RotateTransform();
            hUIElement.RenderTransform = hTransform;

            InitGraphics(copy.Graphics);
            Looping = copy.isLooping;
            Opacity = copy.Opacity;

            // required for animation
            hUIElement.Name = "uiproxy" + cElement++;

            hCanvas.Children.Add(hUIElement);
            // Set once the element is on the canvas, so a copy of a hidden proxy is taken off it.
            Visible = copy.isVisible;

            Update(copy.vsPosition, copy.angle, 0.0);
        }

        /// <summary>
        /// Adds or removes the image only when the value changes, so repeated equal values never
        /// add the image twice. The value is always passed on to the overlay.
        /// </summary>
        public bool Visible
        {
            set
            {
                if (value != isVisible)
                {
                    if (value)
                    {
                        hCanvas.Children.Add(hUIElement);
                    }
                    else
                    {
                        hCanvas.Children.Remove(hUIElement);
                    }
                    isVisible = value;
                }
                if (hOverlay != null)
                {
                    hOverlay.Visible = value;
                }
            }
            get
            {
                return isVisible;
            }
        }

        public bool Looping
        {
            set
            {
                isLooping = value;
            }
            get
            {
                return isLooping;
            }
        }

        public UIProxy Overlay
        {
            get
            {
                return hOverlay;
            }
            // The old overlay loses its own overlay and is hidden. The new one takes this proxy's
            // opacity, visibility, position and angle.
            set
            {
                if (hOverlay != null)
                {
                    hOverlay.Overlay = null;
                    hOverlay.Visible = false;
                }
                hOverlay = value;
                if (value != null)
                {
                    hOverlay.Opacity = Opacity;
                    hOverlay.Visible = Visible;
                    hOverlay.Update(vsPosition, angle, 0.0);
                }
            }
        }

        public static Point RsFromVs(Point vs)
        {
            return new Point(vs.X * rsWidth / vsWidth, vs.Y * rsHeight / vsHeight);
        }

        public static Size RsFromVs(Size vs)
        {
            return new Size(vs.Width * rsWidth / vsWidth, vs.Height * rsHeight / vsHeight);
        }

        /// <summary>
        /// Shifts by half the image box so the image's centre lands on the point: a 40 by 20 image
        /// at vs (50, 50) gets left 280 and top 290.
        /// </summary>
        protected Point RsFromVsCorrected(Point vs)
        {
            Point rs = RsFromVs(vs);
            rs.X -= hUIElement.Width / 2.0;
            rs.Y -= hUIElement.Height / 2.0;
            return rs;
        }

        public static Point VsFromRs(Point rs)
        {
            return new Point(rs.X * vsWidth / rsWidth, rs.Y * vsHeight / rsHeight);
        }

        public static Size VsFromRs(Size rs)
        {
            return new Size(rs.Width * vsWidth / rsWidth, rs.Height * vsHeight / rsHeight);
        }

        /// <summary>
        /// dSeconds is not used here; it is only passed on to the overlay.
        /// </summary>
        public void Update(Point vsNewPosition, double a, double dSeconds)
        {
            Point rsPos = RsFromVsCorrected(vsNewPosition);
            Canvas.SetTop(hUIElement, rsPos.Y);
            Canvas.SetLeft(hUIElement, rsPos.X);
            hTransform.Angle = a;
            vsPosition = vsNewPosition;
            angle = a;

            if (hOverlay != null)
            {
                hOverlay.Update(vsNewPosition, a, dSeconds);
            }
        }

        /// <summary>
        /// rsPoint is in rs units. It hits if it lies inside the unrotated image box centred on the
        /// stored position, edges included: a 40 by 20 image at rs (300, 300) covers x 280-320 and
        /// y 290-310.
        /// </summary>
        public bool CheckCollision(Point rsPoint) 
        {
            Point rsPos;
            double xAxis, yAxis;
            rsPos = RsFromVs(vsPosition);
            xAxis = Size.Width / 2.0;
            yAxis = Size.Height / 2.0;
            if ( (rsPoint.X >= rsPos.X - xAxis) && (rsPoint.X <= rsPos.X + xAxis) &&
                 (rsPoint.Y >= rsPos.Y - yAxis) && (rsPoint.Y <= rsPos.Y + yAxis) ) {
                return true;
            }
            return false;
        }

        public void PutToForeground()
        {
            Panel.SetZIndex(hUIElement, cZHighest++);
            if (hOverlay != null)
            {
                hOverlay.PutToForeground();
            }
        }

        /// <summary>
        /// The overlay goes first so this image gets the lower z, which keeps the overlay above it.
        /// PutToForeground raises them in the opposite order for the same result.
        /// </summary>
        public void PutToBackground()
        {
            if (hOverlay != null)
            {
                hOverlay.PutToBackground();
            }
            Panel.SetZIndex(hUIElement, cZLowest--);
        }

        /// <summary>
        /// Each call sets a new name scope on the image, and the storyboard targets this image and
        /// the overlay chain by their unique names in it. The fade does not change _opacity, so
        /// Opacity still reports the value from before the fade.
        /// </summary>
        public void FadeOut(double dSeconds)
        {
            NameScope nameScope = new NameScope();
            NameScope.SetNameScope(hUIElement, nameScope);

            Storyboard sb = new Storyboard();
            AddToOpacityStoryboard(sb, nameScope, _opacity, 0.0, dSeconds);

            sb.Begin(hUIElement);
        }

        public void FadeIn(double dSeconds)
        {
            NameScope nameScope = new NameScope();
            NameScope.SetNameScope(hUIElement, nameScope);

            Storyboard sb = new Storyboard();
            AddToOpacityStoryboard(sb, nameScope, 0.0, _opacity, dSeconds);

            sb.Begin(hUIElement);
        }

        protected void AddToOpacityStoryboard(Storyboard sb, NameScope ns, double a, double b, double dSeconds)
        {
            ns.RegisterName(hUIElement.Name, hUIElement);
            DoubleAnimation animation = new DoubleAnimation(a, b, TimeSpan.FromSeconds(dSeconds));
            Storyboard.SetTargetName(animation, hUIElement.Name);
            Storyboard.SetTargetProperty(animation, new PropertyPath(Image.OpacityProperty));
            sb.Children.Add(animation);
            if (hOverlay != null)
            {
                hOverlay.AddToOpacityStoryboard(sb, ns, a, b, dSeconds);
            }
        }

        public double Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                hUIElement.Opacity = _opacity = value;
                if (hOverlay != null)
                {
                    hOverlay.Opacity = value;
                }
            }
        }
    }
}
