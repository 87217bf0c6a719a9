/*
 * Shows a two-page book on an OpenGL surface and curls a page under the finger to turn it. Touch
 * input reaches OnTouch, which feeds a scale detector and a gesture detector, tracks the drag, and
 * then either moves the curl at once or sets up a timed animation. Each call to
 * CurlRenderer_OnDrawFrame moves that animation on, finishes page turns, rotates textures and
 * reports the result to the host through ISpreadsApplication. Three CurlMesh objects (left page,
 * right page and turning page) share one texture holder, and their textures are reassigned
 * whenever the curl state changes. A pinch animates between a default and a fullscreen render
 * rectangle, inside which a scale gesture zooms and pans; SetSpreadsApplication, RenderWithin and
 * FullscreenRenderWithin must be called before touch input can use them.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Opengl;
using Android.Util;
using Android.Views;

namespace AlmeTix.Android.Controls.PageCurl
{
	/// <summary>
	/// This page curl view is a GL surface view above which finger movements
	/// are followed +  a background view
	/// </summary>
	public class CurlView : GLSurfaceView, View.IOnTouchListener, GestureDetector.IOnGestureListener, ScaleGestureDetector.IOnScaleGestureListener, GestureDetector.IOnDoubleTapListener
	{
		/// <summary>
		/// True while a timed animation runs: a page turn, a pickup, a fullscreen transition or the
		/// book-opening delay. OnTouch skips the gesture detector while it is set, and TurnPage
		/// does nothing.
		/// </summary>
		public bool IsAnimating { get; private set; }

		/// <summary>
		/// Shared lock for OnTouch, TurnPage, PlayBookOpeningAnimation and the image-URL setters,
		/// so touch handling and programmatic turns never change the animation fields at the same
		/// time.
		/// </summary>
		public object LockObj = new object();

		/// <summary>
		/// When false, OnTouch and the gesture callbacks return at once, so the view ignores all
		/// touch input.
		/// </summary>
		public bool TouchEnabled = true;
		/// <summary>
		/// Point the curl direction is measured from. On Down it is the finger position in
		/// translated page coordinates; when a curl starts, its X is moved to the outer edge of the
		/// page being turned.
		/// </summary>
		private PointF _dragStartPos = new PointF();
		/// <summary>
		/// Where the finger first touched, never snapped. On Up it decides whether the page goes to
		/// the right or the left edge.
		/// </summary>
		private PointF _touchDownPos = new PointF();
		private PointF _pointerPos = new PointF();
		/// <summary>
		/// Point at which the curl is currently drawn during an animation. A new animation starts
		/// from it so the page does not jump when an animation is interrupted.
		/// </summary>
		private PointF _animatePointerPos = new PointF();
		private PointF _curlPos = new PointF();
		private PointF _curlDir = new PointF();
		/// <summary>
		/// Start and end points of the current pointer animation. CurlRenderer_OnDrawFrame moves
		/// between them with an eased fraction.
		/// </summary>
		private PointF _animationSource = new PointF();
		private PointF _animationTarget = new PointF();
		/// <summary>
		/// Minimum fling speed on either axis before OnFling turns the page.
		/// </summary>
		private float _flickVelocityThreshold = 100;
		/// <summary>
		/// Minimum horizontal travel, in translated page units, before a drag starts a curl or an
		/// Up counts as a move to the right.
		/// </summary>
		private float _dragCurlThreshold = 0.05f;

		/// <summary>
		/// When false, a pinch-in cannot leave fullscreen. SetInFullscreenMode sets it and
		/// ExitFullscreenMode sets it back to true.
		/// </summary>
		private bool _allowFullscreenExit = true;

		// ------------------------------------------------
		//  Construction / customization
		// ------------------------------------------------
		public CurlView(Context ctx) : base(ctx) {
            this.Init(ctx);
		}

        public CurlView (Context ctx, IAttributeSet attrs) : base (ctx, attrs) {
            this.Init(ctx);
        }

        public CurlView(Context ctx, IAttributeSet attrs, int defStyle) : this(ctx, attrs) {
        }

        /// <summary>
        /// Sets up the GL surface, the renderer and the three page meshes, then the gesture
        /// detectors. The EGL config chooser has to be set before SetRenderer, and RenderMode can
        /// only be set after SetRenderer has started the GL thread.
        /// </summary>
        private void Init(Context ctx) {
            // Puts the GL surface above the window. Together with the 8-bit alpha config and the
            // RGBA8888 holder format below, this lets transparent areas of the page show the views
            // behind it.
            this.SetZOrderOnTop(true);

            // Asks for 8 bits per colour channel plus alpha, a 16-bit depth buffer and no stencil
            // buffer.
            this.SetEGLConfigChooser(8, 8, 8, 8, 16, 0);

            this.Holder.SetFormat(Format.Rgba8888);

            this._textures = new CurlTextures(this);
            _renderer = new CurlRenderer(this, this._textures);

            this.SetRenderer(_renderer);

            // Frames are drawn only when RequestRender is called, so every change to meshes,
            // rectangles or animation state below is followed by RequestRender.
            this.RenderMode = Rendermode.WhenDirty;

            this.SetOnTouchListener(this);

            // Each mesh starts disabled; ShowCurrentPage, StartCurl or PlayBookOpeningAnimation
            // enable the ones needed.
            this._pageLeft = new CurlMesh(10) {TextureProvider = this._textures, Enabled = false};
            this._pageRight = new CurlMesh(10) {
                TextureProvider = this._textures,
                Enabled = false
            };
            this._pageCurl = new CurlMesh(10) {
                TextureProvider = this._textures,
                Enabled = false
            };

            _renderer.AddCurlMesh(this._pageLeft);
            _renderer.AddCurlMesh(this._pageRight);
            _renderer.AddCurlMesh(this._pageCurl);

            // This view acts as the listener for both detectors. OnTouch passes every event to the
            // scale detector, but passes events to the gesture detector only under some
            // conditions.
            this.gestureDetector = new GestureDetector(ctx, this);
            this.scaleGestureDetector = new ScaleGestureDetector(ctx, this);
        }
	    /// <summary>
	    /// Page rectangles depend on the surface size, so the meshes are rebuilt against the new
	    /// rectangles and given their textures again.
	    /// </summary>
	    public void CurlRenderer_OnPageSizeChanged () {
		    UpdatePageRects();
	    }

	    /// <summary>
	    /// Shows the resting spread: both flat pages visible and the turning page hidden.
	    /// </summary>
	    public void ShowCurrentPage () {
		    _pageLeft.Enabled = true;
		    _pageRight.Enabled = true;
		    _pageCurl.Enabled = false;

		    UpdatePageRects();
	    }
	    /// <summary>
	    /// Gives each mesh the textures and rectangle that fit the current curl state, then
	    /// redraws. During the book-opening phases it uses the RightPage layout so the right page
	    /// can be turned. In the None state the turning mesh is left as it is.
	    /// </summary>
	    private void UpdatePageRects () {
		    // RightPage layout: left shows the current left page, right shows the next right page,
		    // and the turning mesh sits on the right rectangle with the current right page in
		    // front and the next left page behind.
		    if( _curlState == CurlState.RightPage || this._animateBookOpen || this._animateBookOpenDelay ) {
			    _pageLeft.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
			    _pageLeft.SetRect(_renderer.GetPageRectLeft());
			    _pageLeft.Reset(false);

			    _pageRight.SetTextures(CurlMesh.Texture.NextPageRight, CurlMesh.Texture.None);
			    _pageRight.SetRect(_renderer.GetPageRectRight());
			    _pageRight.Reset(false);

			    _pageCurl.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
			    _pageCurl.SetRect(_renderer.GetPageRectRight());
			    _pageCurl.Reset(false);
		    } else if( _curlState == CurlState.LeftPage ) {
			    _pageLeft.SetTextures(CurlMesh.Texture.PreviousPageLeft, CurlMesh.Texture.None);
			    _pageLeft.SetRect(_renderer.GetPageRectLeft());
			    _pageLeft.Reset(false);

			    _pageRight.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
			    _pageRight.SetRect(_renderer.GetPageRectRight());
			    _pageRight.Reset(false);

			    _pageCurl.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
			    _pageCurl.SetRect(_renderer.GetPageRectLeft());
			    _pageCurl.Reset(false);
		    } else  {
			    _pageLeft.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
			    _pageLeft.SetRect(_renderer.GetPageRectLeft());
			    _pageLeft.Reset(false);

			    _pageRight.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
			    _pageRight.SetRect(_renderer.GetPageRectRight());
			    _pageRight.Reset(false);
		    }

		    this.RequestRender();
	    }

	    /// <summary>
	    /// Event time, in milliseconds, of the last tap handled by OnSingleTapUp; used to drop taps
	    /// that come within a second of it.
	    /// </summary>
	    private long lastMotionTime;


	    /// <summary>
	    /// GL texture objects do not survive a new EGL context, so the texture holder is flagged to
	    /// rebuild its textures.
	    /// </summary>
	    public void CurlRenderer_OnSurfaceCreated(bool recreateTextures = true) {
		    _textures.RecreateTextures = true;
	    }

	    /// <summary>
	    /// Tells the host the surface can be used, as long as a host has been set.
	    /// </summary>
	    public void CurlRenderer_OnSurfaceChanged () {
		    if( this._spreadsApplication != null ) {
			    this._spreadsApplication.PageCurl_SurfaceReady();
		    }
	    }

	    /// <summary>
	    /// True from an accepted Down until Up, Cancel or a fling. While set, Move events place the
	    /// curl directly, and a finished pickup animation hands control back to the finger.
	    /// </summary>
	    private bool _touchGestureInProgress;
        /// <summary>
        /// Reports the new size in pixels to the host before redrawing.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh) {
            base.OnSizeChanged(w, h, oldw, oldh);
            this._spreadsApplication.PageCurl_onSizeChanged(w, h);
            this.RequestRender();
        }

        public override void OnResume() {
            base.OnResume();
        }

        /// <summary>
        /// Turns long-press detection back on for each new touch, since OnDoubleTapEvent turns it
        /// off. Returning false lets OnTouch go on to its own Down handling.
        /// </summary>
        public bool OnDown(MotionEvent motionEvent) {
            this.gestureDetector.IsLongpressEnabled = true;
            return false;
        }

        public void OnShowPress(MotionEvent motionEvent) {
        }

        /// <summary>
        /// Reports a tap inside the render area to the host using raw view coordinates. Taps within
        /// 1000 ms of the last recorded tap are dropped.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent motionEvent) {
            if( !this.TouchEnabled) return false;
            // For example, a tap at 5400 ms after one recorded at 4800 ms is 600 ms apart and is
            // ignored.
            if( motionEvent.EventTime - this.lastMotionTime > 1000 ) {
                // While zoomed in fullscreen, taps are swallowed, but their time is still recorded
                // so they still count for the one-second rule.
                if( _inFullscreenMode && this._fullscreenScaleFactor != 1 ) {
                    this.lastMotionTime = motionEvent.EventTime;
                    return false;
                }
                PointF pointerPos = new PointF() {X = motionEvent.GetX(), Y = motionEvent.GetY()};
                if( _renderer.GetRenderLocation().Contains(pointerPos.X, pointerPos.Y) ) {
                    this._spreadsApplication.PageCurl_Pressed(pointerPos.X, pointerPos.Y);
                    this.lastMotionTime = motionEvent.EventTime;
                    return true;
                }
                this.lastMotionTime = motionEvent.EventTime;
            }
            return false;
        }

        public bool OnScroll(MotionEvent motionEvent, MotionEvent motionEvent1, float v, float v1) {
            return false;
        }

        /// <summary>
        /// Reports a long press inside the render area to the host, using raw view coordinates. It
        /// does nothing while zoomed in fullscreen.
        /// </summary>
        public void OnLongPress(MotionEvent motionEvent) {
            if( !this.TouchEnabled ) return;
            if( this._inFullscreenMode && this._fullscreenScaleFactor != 1 ) {
                return;
            }
            PointF pointerPos = new PointF() {X = motionEvent.GetX(), Y = motionEvent.GetY()};
            if( _renderer.GetRenderLocation().Contains(pointerPos.X, pointerPos.Y) ) {
                this._spreadsApplication.PageCurl_LongPressed(pointerPos.X, pointerPos.Y);
            }
        }

        /// <summary>
        /// Finishes an ongoing curl quickly when the finger is flicked. A leftward fling (negative
        /// velocityX) sends the page to the left edge and a rightward one to the right edge, each
        /// over DURATION_FLICK. Returning true makes OnTouch return before its Up handling, so the
        /// fling's animation is not replaced.
        /// </summary>
        public bool OnFling(MotionEvent motionEvent, MotionEvent motionEvent1, float velocityX, float velocityY) {
            if( !this.TouchEnabled ) return false;
            if( this._inFullscreenMode && this._fullscreenScaleFactor != 1 ) {
                return false;
            }
            // A fling only finishes a curl that a drag has already started; it never starts a turn
            // by itself.
            if( this._curlState == CurlState.None ) {
                return false;
            }
            if( this.IsAnimating && this._animationTargetEvent != SET_CURL_NO_CHANGE ) {
                return false;
            }           
            if( Math.Abs(motionEvent1.GetX() - motionEvent.GetX()) < this._dragCurlThreshold ) {
                return false;
            }
            this._touchGestureInProgress = false;
            this._animateToDragStartComplete = false;
            // Either axis may pass the threshold. Only the sign of velocityX chooses the
            // direction, so a fast vertical fling with a small leftward drift still turns forward.
            if( Math.Abs(velocityX) > this._flickVelocityThreshold ||
                Math.Abs(velocityY) > this._flickVelocityThreshold ) {
                RectF rightSide = _renderer.GetPageRectRight();
                RectF leftSide = _renderer.GetPageRectLeft();

                // sets animation state

                if( velocityX < 0 ) {
                    // curl page to right
                    // if has NEXT page
                    if( this._spreadsApplication.PageCurl_HasNextPage() || this._curlState == CurlState.LeftPage ) {
                        // A LeftPage curl may always go back to the left, because that returns the
                        // page and needs no next page. The host is told a forward turn is starting
                        // only when a RightPage curl is being completed.
                        if( this.IsAnimating ) {
                            this._animationSource.Set(this._animatePointerPos);
                        }
                        else {
                            this._animationSource.Set(this._pointerPos);
                            this._animatePointerPos.Set(this._pointerPos);
                        }
                        this._animationStartTime = DateTime.Now.Ticks;
                        this._animationDurationTime = DURATION_FLICK;
                        // The target keeps the Y where the curl was picked up and moves X to the
                        // far edge of the left page.
                        this._animationTarget.Set(this._dragStartPos);
                        this._animationTarget.X = leftSide.Left;
                        this._animationTargetEvent = SET_CURL_TO_LEFT;
                        if( this._curlState == CurlState.RightPage ) {
                            this._spreadsApplication.PageCurl_TurningToNextPage(true);
                        }
                        this.IsAnimating = true;
                        this.RequestRender();
                        return true;
                    }
                }
                else {
                    // Rightward mirror: completes a backward turn from LeftPage, or cancels a
                    // forward RightPage turn, always finishing at the right edge.
                    if( this._spreadsApplication.PageCurl_HasPreviousPage() || this._curlState == CurlState.RightPage ) {
                        if( this.IsAnimating ) {
                            this._animationSource.Set(this._animatePointerPos);
                        }
                        else {
                            this._animationSource.Set(this._pointerPos);
                            this._animatePointerPos.Set(this._pointerPos);
                        }
                        this._animationStartTime = DateTime.Now.Ticks;
                        this._animationDurationTime = DURATION_FLICK;
                        this._animationTarget.Set(this._dragStartPos);
                        this._animationTarget.X = rightSide.Right;
                        this._animationTargetEvent = SET_CURL_TO_RIGHT;
                        if( this._curlState == CurlState.LeftPage ) {
                            this._spreadsApplication.PageCurl_TurningToPreviousPage(true);
                        }
                        this.IsAnimating = true;
                        this.RequestRender();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Main touch handler. It feeds the scale detector, gives the gesture detector a chance to
        /// consume the event, translates the finger into page coordinates, and then handles Down,
        /// Move and Up/Cancel as a small state machine over _curlState, IsAnimating and the
        /// fullscreen flags. It returns true whenever it wants the rest of the gesture.
        /// </summary>
        public bool OnTouch(View view, MotionEvent me) {

            lock( this.LockObj ) {
                if( !this.TouchEnabled ) return false;

                if( this._spreadsApplication == null ) {
                    return false;
                }
                // The scale detector sees every event, so pinch zoom in fullscreen works while the
                // code below takes other paths.
                this.scaleGestureDetector.OnTouchEvent(me);

                // Taps, long presses and flings are ignored during animations and panning. After a
                // pinch has toggled fullscreen, only the next Down reaches the gesture detector,
                // so the rest of the pinch is not read as a fling.
                if( !this.IsAnimating && !this._fullscreenPanningMode) {
                    if( !this._fullscreenModeToggled || me.ActionMasked == MotionEventActions.Down ) {
                        if( this.gestureDetector.OnTouchEvent(me) ) {
                            return true;
                        }
                    }
                }

                RectF rightSide = _renderer.GetPageRectRight();
                RectF leftSide = _renderer.GetPageRectLeft();
                // Translate changes _pointerPos in place into page coordinates. Raw view
                // coordinates are still read from me where fullscreen panning needs pixels.
                this._pointerPos.Set(me.GetX(),me.GetY());                
                _renderer.Translate(this._pointerPos);
                

                switch( me.ActionMasked ) {
                    case MotionEventActions.Down:
                        // A new touch clears pinch tracking and the fullscreen toggle and panning
                        // flags, and records the focus and scale factor that panning will be
                        // measured from.
                        this._multiTouchStartDistance = 0;
                        this._fullscreenModeToggled = false;
                        this._fullscreenPanningMode = false;

                        this._fullscreenLastFocusX = me.GetX();
                        this._fullscreenLastFocusY = me.GetY();
                        this._fullscreenStartingScaleFactor = this._fullscreenScaleFactor;

                        if( this.IsAnimating ) {
                            return false;
                        }
                        // Accepts only points between the left page's Left and the right page's
                        // Right with Bottom <= Y <= Top, so the translated page rectangles have
                        // Top at or above Bottom.
                        if( this._pointerPos.Y > leftSide.Top || this._pointerPos.Y < leftSide.Bottom ||
                              this._pointerPos.X < leftSide.Left || this._pointerPos.X > rightSide.Right ) {
                            return false;
                        }
                        this._dragStartPos.Set(this._pointerPos);
                        this._touchDownPos.Set(this._pointerPos);
                        this._touchGestureInProgress = true;
                        this._animateToDragStartComplete = false;
                        break;
                    case MotionEventActions.Move:
                        // With no curl yet, a Move can pan a zoomed fullscreen view, toggle
                        // fullscreen with two fingers, or start a curl.
                        if( this._curlState == CurlState.None ) {
                            if( this._fullscreenModeToggled ) {
                                return false;
                            }
                            // Panning is chosen when the touch began while already zoomed. Once
                            // set, it lasts until the next Down.
                            if( this._inFullscreenMode && this._fullscreenStartingScaleFactor > 1 ) {
                                this._fullscreenPanningMode = true;
                            }
                            if( this._fullscreenPanningMode ) {

                                float focusX = me.GetX();
                                float focusY = me.GetY();

                                // Keeping the current scale factor makes the call a pure pan: the
                                // content point under the Down focus follows the finger.
                                this.UpdateRenderLocationForPanScale(focusX, focusY, this._fullscreenScaleFactor);
                                return true;
                            }

                            if( this._pointerPos.Y > leftSide.Top || this._pointerPos.Y < leftSide.Bottom ||
                                  this._pointerPos.X < leftSide.Left || this._pointerPos.X > rightSide.Right ) {
                                return false;
                            }

                            // Pinch measured in translated page units. The first two-finger Move
                            // only records the starting distance, and later Moves compare against
                            // it.
                            if( me.PointerCount == 2 ) {
                                PointF secondPointerPos = new PointF( me.GetX(0), me.GetY(0));
                                PointF secondFingerPointerPos = new PointF(me.GetX(1), me.GetY(1));
                                _renderer.Translate(secondPointerPos);
                                _renderer.Translate(secondFingerPointerPos);

                                float xDistance = secondPointerPos.X - secondFingerPointerPos.X;
                                float yDistance = secondPointerPos.Y - secondFingerPointerPos.Y;
                                float distance = (float) Math.Sqrt(xDistance * xDistance + yDistance * yDistance);
                                if( this._multiTouchStartDistance == 0 ) {
                                    this._multiTouchStartDistance = distance;
                                    return false;
                                }

                                float distanceDiff = distance - this._multiTouchStartDistance;
                                // A spread of more than _zoomThreshold enters fullscreen, if the
                                // host allows it, with an animation of DURATION_FULLSCREEN_TOGGLE.
                                // For example, a start distance of 0.40 and a current one of 0.47
                                // gives a difference of 0.07, which is above 0.05.
                                if( distanceDiff > _zoomThreshold && !this._inFullscreenMode ) {
                                    if( !this._spreadsApplication.PageCurl_IsFullscreenEnabled() ) {
                                        return false;
                                    }

                                    this._spreadsApplication.PageCurl_EnteringFullscreenMode();

                                    this._fullscreenModeToggled = true;
                                    this._inFullscreenMode = true;
                                    this._fullscreenScaleFactor = 1f;

                                    this._animationTargetEvent = ENTER_FULLSCREEN;
                                    this._animationStartTime = DateTime.Now.Ticks;
                                    this._animationDurationTime = DURATION_FULLSCREEN_TOGGLE;
                                    this.IsAnimating = true;
                                    RequestRender();
                                }
                                else if( distanceDiff < _zoomThreshold * -1 && this._inFullscreenMode &&
                                           (float) this._fullscreenStartingScaleFactor == (float) 1 && this._allowFullscreenExit ) {
                                    // A pinch-in of more than _zoomThreshold leaves fullscreen
                                    // only when the touch began unzoomed and exit is allowed. The
                                    // render rectangle then animates back to the default.
                                    this._spreadsApplication.PageCurl_ExitingFullscreenMode();

                                    this._fullscreenModeToggled = true;
                                    this._inFullscreenMode = false;
                                    this._animationTargetEvent = EXIT_FULLSCREEN;
                                    this._animationStartTime = DateTime.Now.Ticks;
                                    this._animationDurationTime = DURATION_FULLSCREEN_TOGGLE;
                                    this.IsAnimating = true;
                                    RequestRender();
                                }


                                // Do things if two fingers down
                                return true;
                            }

                            // No curl can start while zoomed, so a one-finger drag there does
                            // nothing.
                            if( (float) this._fullscreenScaleFactor != (float) 1 ) {
                                return false;
                            }

                            // Dragging right starts a backward turn of the left page and dragging
                            // left starts a forward turn of the right page, each only if the host
                            // has such a page. The anchor X is moved to the outer edge so the curl
                            // grows from that edge; execution then continues into the pickup logic
                            // below.
                            var deltaXCurl = this._pointerPos.X - this._dragStartPos.X;
                            if( Math.Abs(deltaXCurl) < this._dragCurlThreshold ) {
                                return false;
                            }

                            if( deltaXCurl > 0 && this._spreadsApplication.PageCurl_HasPreviousPage() ) {
                                // Turning backward
                                this._dragStartPos.X = leftSide.Left;
                                this.StartCurl(CurlState.LeftPage);
                            }
                            else if( deltaXCurl < 0 && this._spreadsApplication.PageCurl_HasNextPage() ) {
                                // Turning forward
                                this._dragStartPos.X = rightSide.Right;
                                this.StartCurl(CurlState.RightPage);
                            }
                            else {
                                return false;
                            }
                        }
                        // Reached when an existing curl gets a Move, or straight after StartCurl
                        // above.
                        if( this._curlState == CurlState.None ) {
                            return false;
                        }

                        // While the pickup animation runs, its end point follows the finger, so
                        // the animation lands where the finger is.
                        if( this.IsAnimating ) {
                            this._animationTarget.Set(this._pointerPos);
                        }
                        else if( this._curlState != CurlState.None && !this._animateToDragStartComplete ) {
                            // First Move of a curl: instead of jumping, the page is animated over
                            // DURATION_PICKUP_PAGE from SIZE93d inside its outer edge at the
                            // finger's height up to the finger. The NO_CHANGE event means the
                            // animation's end does not finish a turn.
                            this._animateToDragStartComplete = true;
                            var SIZE93d = 0.1f;
                            if( this._curlState == CurlState.LeftPage ) {
                                this._animationSource.Set(_renderer.GetPageRectLeft().Left + SIZE93d, this._pointerPos.Y);
                                this._animationTargetEvent = SET_CURL_NO_CHANGE;
                            }
                            else if( this._curlState == CurlState.RightPage ) {
                                this._animationSource.Set(_renderer.GetPageRectRight().Right - SIZE93d, this._pointerPos.Y);
                                this._animationTargetEvent = SET_CURL_NO_CHANGE;
                            }
                            this._animationTarget.Set(this._pointerPos);
                            this._animationStartTime = DateTime.Now.Ticks;
                            this._animationDurationTime = DURATION_PICKUP_PAGE;
                            this.IsAnimating = true;
                            this.RequestRender();
                        }
                        else if( this._touchGestureInProgress ) {
                            // After the pickup, the curl follows the finger directly on every
                            // Move.
                            this.UpdateCurlPos(this._pointerPos);
                        }
                        else {
                            return false;
                        }
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        // Releasing an active curl animates it to an edge over DURATION_TURN. Up
                        // and Cancel are handled the same way.
                        if( this._curlState == CurlState.LeftPage || this._curlState == CurlState.RightPage ) {
                            // If an animation is still running, the new one starts from where the
                            // page is drawn rather than from the finger.
                            if( this.IsAnimating ) {
                                this._animationSource.Set(this._animatePointerPos);
                            }
                            else {
                                this._animationSource.Set(this._pointerPos);
                                this._animatePointerPos.Set(this._pointerPos);
                            }
                            this._animationStartTime = DateTime.Now.Ticks;
                            this._animationDurationTime = DURATION_TURN;
                            // The test uses the real touch-down point. For example, a RightPage
                            // curl begun at X 0.8 and released at 0.9 has moved right by 0.1,
                            // above 0.05, so it returns to the right edge and is later reported as
                            // a cancel. Released at 0.3, it goes left and completes the forward
                            // turn.
                            if( this._pointerPos.X > this._touchDownPos.X &&
                                  Math.Abs(this._pointerPos.X - this._touchDownPos.X) > this._dragCurlThreshold ) {
                                this._animationTarget.Set(this._dragStartPos);
                                this._animationTarget.X = _renderer.GetPageRectRight().Right;
                                this._animationTargetEvent = SET_CURL_TO_RIGHT;
                                if( this._curlState == CurlState.LeftPage ) {
                                    this._spreadsApplication.PageCurl_TurningToPreviousPage(true);
                                }
                            }
                            else {
                                this._animationTarget.Set(this._dragStartPos);
                                this._animationTarget.X = leftSide.Left;
                                this._animationTargetEvent = SET_CURL_TO_LEFT;
                                if( this._curlState == CurlState.RightPage ) {
                                    this._spreadsApplication.PageCurl_TurningToNextPage(true);
                                }
                            }
                            this.IsAnimating = true;
                            this._touchGestureInProgress = false;
                            this._animateToDragStartComplete = false;
                            this.RequestRender();
                        }
                        break;
                }

                return true;
            }
        }

        /// <summary>
        /// Animation timing in DateTime ticks: start time and length of the current animation, plus
        /// which SET_CURL or FULLSCREEN constant its end should apply.
        /// </summary>
        private long _animationDurationTime;
        private long _animationStartTime;
        private int _animationTargetEvent;
        private CurlTextures _textures;
        /// <summary>
        /// Durations are in 100-nanosecond ticks: 3,000,000 is 0.3 s for turns, flings and
        /// fullscreen toggles, 2,000,000 is 0.2 s for pickup, 2,500,000 is 0.25 s for the book
        /// opening and 15,000,000 is 1.5 s for the delay before it. The multiplier scales all of
        /// them.
        /// </summary>
        private const long DURATION_DEBUGGING_MULTIPLIER = 1;
        private const long DURATION_TURN = 3000000 * DURATION_DEBUGGING_MULTIPLIER;
        private const long DURATION_FLICK = 3000000 * DURATION_DEBUGGING_MULTIPLIER;
        private const long DURATION_PICKUP_PAGE = 2000000 * DURATION_DEBUGGING_MULTIPLIER;
        private const long DURATION_BOOK_OPENING = 2500000 * DURATION_DEBUGGING_MULTIPLIER;
        private const long DURATION_BOOK_OPENING_DELAY = 15000000 * DURATION_DEBUGGING_MULTIPLIER;
        private const long DURATION_FULLSCREEN_TOGGLE = 3000000 * DURATION_DEBUGGING_MULTIPLIER;

        /// <summary>
        /// Values for _animationTargetEvent. SET_CURL_NO_CHANGE is also the field's default value.
        /// </summary>
        private const int SET_CURL_NO_CHANGE = 0;
        private const int SET_CURL_TO_LEFT = 1;
        private const int SET_CURL_TO_RIGHT = 2;
        private const int ENTER_FULLSCREEN = 3;
        private const int EXIT_FULLSCREEN = 4;

        /// <summary>
        /// _animateBookOpenDelay marks the waiting phase of the opening animation; _animateBookOpen
        /// marks the turn that follows it.
        /// </summary>
        private bool _animateBookOpen;
	    private bool _animateBookOpenDelay;
	    private ScaleGestureDetector scaleGestureDetector;
	    /// <summary>
	    /// Finger distance at the first two-finger Move of a touch, reset to 0 on Down.
	    /// </summary>
	    private float _multiTouchStartDistance;
	    /// <summary>
	    /// Change in pinch distance, in translated page units, that toggles fullscreen.
	    /// </summary>
	    private const float _zoomThreshold = .05f;
	    private bool _inFullscreenMode;
	    /// <summary>
	    /// Set when a pinch has toggled fullscreen. It blocks further Move, scale and gesture
	    /// handling until the next Down.
	    /// </summary>
	    private bool _fullscreenModeToggled=false;
	    /// <summary>
	    /// Set while one finger pans or a scale gesture changes the zoom. While set, the gesture
	    /// detector is skipped.
	    /// </summary>
	    private bool _fullscreenPanningMode=false;
	    /// <summary>
	    /// Last focus point in raw view pixels, used to keep the same content point under the
	    /// finger between pan and scale steps.
	    /// </summary>
	    private float _fullscreenLastFocusX;
	    private float _fullscreenLastFocusY;
	    /// <summary>
	    /// Top-left of the zoomed render rectangle in view pixels, clamped so the zoomed content
	    /// always covers the fullscreen rectangle.
	    /// </summary>
	    private float _fullscreenRenderLeft;
	    private float _fullscreenRenderTop;
	    /// <summary>
	    /// Rectangles set by RenderWithin and FullscreenRenderWithin. Fullscreen transitions
	    /// interpolate between them.
	    /// </summary>
	    private RectF _renderLocationDefault;
	    private RectF _renderLocationFullscreen;
	    /// <summary>
	    /// Static, so one renderer is shared by every CurlView instance, and each Init assigns a
	    /// new one to it.
	    /// </summary>
	    private static CurlRenderer _renderer;
	    private ISpreadsApplication _spreadsApplication;
	    /// <summary>
	    /// Set once the pickup animation of the current curl has been started, so later Moves
	    /// follow the finger instead of starting it again.
	    /// </summary>
	    private bool _animateToDragStartComplete;
        private GestureDetector gestureDetector;

        private CurlMesh _pageCurl;
        private CurlMesh _pageLeft;
        private CurlMesh _pageRight;
        /// <summary>
        /// Which page is curling: None when the spread is at rest, LeftPage for a backward turn,
        /// RightPage for a forward turn. It goes back to None only when a turn or cancel animation
        /// ends.
        /// </summary>
        private CurlState _curlState;
        public float FullscreenScaleFactor {
            get { return this._fullscreenScaleFactor; }
        }

        public bool InFullscreenMode {
            get { return this._inFullscreenMode; }
        }

        public enum PageTurnDirection {
            Forwards,
            Backwards
        }

        private enum CurlState {
            None,
            LeftPage,
            RightPage
        }

        /// <summary>
        /// Current zoom of the fullscreen view, kept between 1 and 3; 1 means unzoomed.
        /// </summary>
        private float _fullscreenScaleFactor = 1f;
        /// <summary>
        /// Zoom at the start of the current touch or scale gesture. It decides whether a one-finger
        /// Move pans and whether a pinch-in may leave fullscreen.
        /// </summary>
        private float _fullscreenStartingScaleFactor = 1;
        /// <summary>
        /// Set by TurnPage so the next CurlRenderer_OnDrawFrame tells the host a programmatic turn
        /// has begun, passing false for initiatedByTouchEvent.
        /// </summary>
        private bool _dispatchTurningToNextPageOnRender;
        private bool _dispatchTurningToPreviousPageOnRender;

        /// <summary>
        /// Clamps a proposed zoom to the range 1 to 3: 3.4 becomes 3 and 0.8 becomes 1.
        /// </summary>
        private float LimitScaleFactor(float proposedScaleFactor) {
            var minScaleFactor = 1;
            var maxScaleFactor = 3;
            return Math.Max(minScaleFactor, Math.Min(proposedScaleFactor, maxScaleFactor));
        }

        /// <summary>
        /// Resizes the fullscreen render rectangle to the new scale so the content point under the
        /// last focus ends up under the new focus, then clamps it and hands it to the renderer. For
        /// example, with a 1000-pixel-wide fullscreen rectangle at left 0, a focus at 500 and scale
        /// going from 1 to 2: 0.5 of a 2000-pixel width is 1000, so left becomes 500 - 1000 = -500.
        /// Calling with an unchanged scale only pans.
        /// </summary>
        private void UpdateRenderLocationForPanScale(float focusX, float focusY, float newScaleFactor) {
            var oldScaleFactor = this._fullscreenScaleFactor;
            this._fullscreenScaleFactor = newScaleFactor;


            // Sizes are always based on the unzoomed fullscreen rectangle, so the scale factor is
            // never applied twice.
            float priorWidth = this._renderLocationFullscreen.Width() * oldScaleFactor;
            float priorHeight = this._renderLocationFullscreen.Height() * oldScaleFactor;

            float newWidth = this._renderLocationFullscreen.Width() * this._fullscreenScaleFactor;
            float newHeight = this._renderLocationFullscreen.Height() * this._fullscreenScaleFactor;


            // just gets size right
            float focusLeftPct = (this._fullscreenLastFocusX - this._fullscreenRenderLeft) / priorWidth;
            float focusTopPct = (this._fullscreenLastFocusY - this._fullscreenRenderTop) / priorHeight;

            var adjustedRenderLeft = newWidth * focusLeftPct;
            var adjustedRenderTop = newHeight * focusTopPct;

            var adjustedButFocusSensitiveLeft = focusX - adjustedRenderLeft;
            var adjustedButFocusSensitiveTop = focusY - adjustedRenderTop;


            // Stored before clamping. The checks below move it back so the zoomed rectangle never
            // leaves a gap inside the fullscreen rectangle; at scale 1 both clamps pin it to the
            // fullscreen rectangle's Left and Top.
            this._fullscreenRenderLeft = adjustedButFocusSensitiveLeft;
            this._fullscreenRenderTop = adjustedButFocusSensitiveTop;

            // Original render left/top are above the screen (aka you are panned right-bottom)

            if( this._fullscreenRenderLeft > this._renderLocationFullscreen.Left ) {
                this._fullscreenRenderLeft = this._renderLocationFullscreen.Left;
            }
            if( this._fullscreenRenderTop > this._renderLocationFullscreen.Top ) {
                this._fullscreenRenderTop = this._renderLocationFullscreen.Top;
            }

            // Already panned down/right as far as possible
            if( this._fullscreenRenderLeft + newWidth < this._renderLocationFullscreen.Left + this._renderLocationFullscreen.Width() ) {
                this._fullscreenRenderLeft = this._renderLocationFullscreen.Left + this._renderLocationFullscreen.Width() - newWidth;
            }
            if( this._fullscreenRenderTop + newHeight < this._renderLocationFullscreen.Top + this._renderLocationFullscreen.Height() ) {
                this._fullscreenRenderTop = this._renderLocationFullscreen.Top + this._renderLocationFullscreen.Height() - newHeight;
            }

            // The focus is saved after the rectangle is applied, so the next step measures its
            // position against this rectangle.
            RectF newRenderLocation = new RectF(this._fullscreenRenderLeft, this._fullscreenRenderTop, this._fullscreenRenderLeft + newWidth, this._fullscreenRenderTop + newHeight);
            _renderer.SetRenderLocation(newRenderLocation);

            this.RequestRender();

            this._fullscreenLastFocusX = focusX;
            this._fullscreenLastFocusY = focusY;
        }

        // -----------------------------------
        //          Scale Gesture
        // -----------------------------------

        public bool OnScaleBegin(ScaleGestureDetector detector) {
            // Zooming is only possible in fullscreen, after no fresh pinch toggle and with no curl
            // in progress. Returning false makes the detector ignore the rest of the gesture.
            if( this._inFullscreenMode && !this._fullscreenModeToggled && this._curlState == CurlState.None ) {
                this._fullscreenStartingScaleFactor = this._fullscreenScaleFactor;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the detector's scale ratio for this step to the current zoom. Returning true
        /// makes the detector measure the next ratio from here, so the ratios multiply step by
        /// step; for example, 1.5 times 0.9 gives 1.35.
        /// </summary>
        public bool OnScale(ScaleGestureDetector detector) {
            // Zooms below 1.02 snap to exactly 1, so the strict equality tests elsewhere can treat
            // the view as unzoomed.
            var newScaleFactor = this._fullscreenScaleFactor * detector.ScaleFactor;

            newScaleFactor = this.LimitScaleFactor(newScaleFactor);

            // Round near 1 scales
            if( newScaleFactor < 1.02 ) {
                newScaleFactor = 1;
            }
            // Any change from the starting zoom turns on panning mode, which keeps taps, flings
            // and curls out for the rest of the touch.
            if( !this._fullscreenPanningMode && this._fullscreenStartingScaleFactor != newScaleFactor ) {
                this._fullscreenPanningMode = true;
            }
            if( !this._fullscreenModeToggled ) {
                this.UpdateRenderLocationForPanScale(detector.FocusX, detector.FocusY, newScaleFactor);
                return true;
            }
            return false;
        }

        public void OnScaleEnd(ScaleGestureDetector detector) {
        }

        // ------------------------------------------------
        //  Properties
        // ------------------------------------------------

        public void RenderWithin(int left, int top, int right, int bottom) {
            // Sets and applies at once the rectangle used outside fullscreen; EXIT_FULLSCREEN and
            // ExitFullscreenMode return to it.
            this._renderLocationDefault = new RectF(left, top, right, bottom);
            _renderer.SetRenderLocation(this._renderLocationDefault);
        }

        public void FullscreenRenderWithin(int left, int top, int right, int bottom) {
            // Only stores the fullscreen rectangle and resets the pan origin to its top-left; it
            // is applied by fullscreen entry or SetInFullscreenMode.
            this._renderLocationFullscreen = new RectF(left, top, right, bottom);
            this._fullscreenRenderLeft = left;
            this._fullscreenRenderTop = top;
        }

        public void SetSpreadsApplication(ISpreadsApplication spreadsApplication) {
            this._spreadsApplication = spreadsApplication;
        }

        /// <summary>
        /// Turns a page without touch by curling from the middle of the outer edge across to the
        /// other side over DURATION_TURN. It does nothing while an animation runs. Because no
        /// finger gesture is in progress, the animation's end in CurlRenderer_OnDrawFrame completes
        /// the turn and rotates the textures.
        /// </summary>
        public void TurnPage(PageTurnDirection direction) {
            lock( this.LockObj ) {
                if( this.IsAnimating ) {
                    return;
                }
                RectF rightSide = _renderer.GetPageRectRight();
                RectF leftSide = _renderer.GetPageRectLeft();
                if( direction == PageTurnDirection.Forwards ) {
                    this.StartCurl(CurlState.RightPage);

                    // Every anchor point is set to the same edge point, so the animation starts
                    // with a flat page and moves only horizontally.
                    PointF turnPage = new PointF(rightSide.Right, rightSide.CenterY());
                    this._animationSource.Set(turnPage);
                    this._animatePointerPos.Set(turnPage);
                    this._dragStartPos.Set(turnPage);
                    this._touchDownPos.Set(turnPage);
                    this._animationStartTime = DateTime.Now.Ticks;
                    this._animationDurationTime = DURATION_TURN;
                    this._animationTarget.Set(turnPage);
                    this._animationTarget.X = leftSide.Left;
                    this._animationTargetEvent = SET_CURL_TO_LEFT;

                    this.IsAnimating = true;
                    this._touchGestureInProgress = false;

                    // The host is told of the turn from the next frame rather than here, with
                    // initiatedByTouchEvent false.
                    this._dispatchTurningToNextPageOnRender = true;
                    RequestRender();
                }
                else {
                    // Backward mirror: curls the left page from its outer edge to the right page's
                    // outer edge.
                    this.StartCurl(CurlState.LeftPage);

                    PointF turnPage = new PointF(leftSide.Left, rightSide.CenterY());
                    this._animationSource.Set(turnPage);
                    this._animatePointerPos.Set(turnPage);
                    this._dragStartPos.Set(turnPage);
                    this._touchDownPos.Set(turnPage);
                    this._animationStartTime = DateTime.Now.Ticks;
                    this._animationDurationTime = DURATION_TURN;
                    this._animationTarget.Set(turnPage);
                    this._animationTarget.X = rightSide.Right;
                    this._animationTargetEvent = SET_CURL_TO_RIGHT;
                    this.IsAnimating = true;
                    this._touchGestureInProgress = false;
                    this._dispatchTurningToPreviousPageOnRender = true;
                    RequestRender();
                }
            }
        }

        /// <summary>
        /// This method sets the margins or inner bounding box to define
        /// where the page around the book is drawn
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public void SetMargins(float left, float top, float right, float bottom) {
            _renderer.SetMargins(left, top, right, bottom);
        }

        /// <summary>
        /// Places the curl on _pageCurl within the page being turned. The curl point is clamped to
        /// the spine, and the direction is changed if the curl axis would cross the spine above or
        /// below the page. A point at or beyond the outer edge leaves the page flat.
        /// </summary>
        private void SetCurlPos(PointF curlPos, PointF curlDir, double radius) {
            if( this._curlState == CurlState.RightPage ) {
                RectF rightSide = _renderer.GetPageRectRight();
                // For example, a RightPage curl at X equal to the right page's Right is the page
                // lying untouched, so the mesh is reset flat.
                if( curlPos.X >= rightSide.Right ) {
                    this._pageCurl.Reset(false);
                    this.RequestRender();
                    return;
                }

                if( curlPos.X < rightSide.Left ) {
                    curlPos.X = rightSide.Left;
                }

                // The curl axis is perpendicular to curlDir through curlPos. intersectLen is the Y
                // where that axis crosses the spine line, found by moving dist along X with slope
                // curlDir.X / curlDir.Y.
                if( curlDir.Y != 0 ) {
                    var dist = curlPos.X - rightSide.Left;

                    var intersectLen = (curlPos.Y + dist * curlDir.X / curlDir.Y);
                    // If the crossing falls above Top or below Bottom, the direction is replaced
                    // with one whose axis passes through that spine corner, so the fold stays on
                    // the page.
                    if( curlDir.Y < 0 && intersectLen < rightSide.Top ) {
                        curlDir.X = curlPos.Y - rightSide.Top;
                        curlDir.Y = rightSide.Left - curlPos.X;
                    }
                    else if( curlDir.Y > 0 && intersectLen > rightSide.Bottom ) {
                        curlDir.X = rightSide.Bottom - curlPos.Y;
                        curlDir.Y = curlPos.X - rightSide.Left;
                    }
                }
            }
            else if( this._curlState == CurlState.LeftPage ) {
                RectF leftSide = _renderer.GetPageRectLeft();
                // Left-page mirror: the outer edge is Left and the spine is the left page's Right.
                if( curlPos.X <= leftSide.Left ) {
                    this._pageCurl.Reset(false);
                    this.RequestRender();
                    return;
                }

                if( curlPos.X > leftSide.Right ) {
                    curlPos.X = leftSide.Right;
                }

                if( curlDir.Y != 0 ) {
                    var dist = curlPos.X - leftSide.Right;
                    var intersectLen = (curlPos.Y + dist * curlDir.X / curlDir.Y);
                    if( curlDir.Y < 0 && intersectLen < leftSide.Top ) {
                        curlDir.X = leftSide.Top - curlPos.Y;
                        curlDir.Y = curlPos.X - leftSide.Right;
                    }
                    else if( curlDir.Y > 0 && intersectLen > leftSide.Bottom ) {
                        curlDir.X = curlPos.Y - leftSide.Bottom;
                        curlDir.Y = leftSide.Right - curlPos.X;
                    }
                }
            }
            // The direction is normalised to unit length before it is handed to the mesh.
            double dist2 = Math.Sqrt(curlDir.X * curlDir.X + curlDir.Y * curlDir.Y);
            // rounding error was causing crash on android device
            if( dist2 != 0 ) {
                curlDir.X /= (float) dist2;
                curlDir.Y /= (float) dist2;
                this._pageCurl.Curl(curlPos, curlDir, radius);
            }
            else {
                this._pageCurl.Reset(false);
            }

            this.RequestRender();
        }

        /// <summary>
        /// Enables all three meshes with the textures for the given turn and sets the renderer to
        /// draw. For LeftPage, the turning mesh sits on the left rectangle with the current left
        /// page in front and the previous right page behind, while the left mesh shows the previous
        /// left page. For RightPage, the turning mesh shows the current right page in front and the
        /// next left page behind, while the right mesh shows the next right page. A None argument
        /// changes nothing.
        /// </summary>
        private void StartCurl(CurlState curlState) {
            switch( curlState ) {
                // Curl to left
                case CurlState.LeftPage: {
                        this._pageLeft.SetTextures(CurlMesh.Texture.PreviousPageLeft, CurlMesh.Texture.None);
                        this._pageLeft.SetRect(_renderer.GetPageRectLeft());
                        this._pageLeft.Reset(false);
                        this._pageLeft.Enabled = true;

                        this._pageRight.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
                        this._pageRight.SetRect(_renderer.GetPageRectRight());
                        this._pageRight.Reset(false);
                        this._pageRight.Enabled = true;

                        this._pageCurl.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
                        this._pageCurl.SetRect(_renderer.GetPageRectLeft());
                        this._pageCurl.Reset(false);
                        this._pageCurl.Enabled = true;

                        this._curlState = CurlState.LeftPage;
                        _renderer.DrawView = true;
                        break;
                    }
                // Curl to right
                case CurlState.RightPage: {
                        this._pageLeft.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
                        this._pageLeft.SetRect(_renderer.GetPageRectLeft());
                        this._pageLeft.Reset(false);
                        this._pageLeft.Enabled = true;

                        this._pageRight.SetTextures(CurlMesh.Texture.NextPageRight, CurlMesh.Texture.None);
                        this._pageRight.SetRect(_renderer.GetPageRectRight());
                        this._pageRight.Reset(false);
                        this._pageRight.Enabled = true;

                        this._pageCurl.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
                        this._pageCurl.SetRect(_renderer.GetPageRectRight());
                        this._pageCurl.Reset(false);
                        this._pageCurl.Enabled = true;

                        this._curlState = CurlState.RightPage;
                        _renderer.DrawView = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// The image-URL setters pass the URL to the texture holder under the view lock, then
        /// redraw.
        /// </summary>
        public void SetNextPageImageUrl(string imageUrl) {
            lock( this.LockObj ) {
                this._textures.SetNextPageImageUrl(imageUrl);
                this.RequestRender();
            }
        }

        public void SetPreviousPageImageUrl(string imageUrl) {
            lock( this.LockObj ) {
                this._textures.SetPreviousPageImageUrl(imageUrl);
                this.RequestRender();
            }
        }

        public void SetCurrentPageImageUrl(string imageUrl) {
            lock( this.LockObj ) {
                this._textures.SetCurrentPageImageUrl(imageUrl);
                this.RequestRender();
            }
        }

        /// <summary>
        /// Turns a pointer position into curl position, direction and radius for SetCurlPos. The
        /// radius is a fifteenth of the page width (width / 3 * 0.2). The curl is measured from
        /// _dragStartPos, and the curl point is moved along the drag so the page bends behind the
        /// finger.
        /// </summary>
        private void UpdateCurlPos(PointF pointerPos) {
            double radius = (double) _renderer.GetPageRectRight().Width() / 3;
            radius *= 0.2f;

            this._curlPos.Set(pointerPos);

            if( this._curlState == CurlState.RightPage || this._curlState == CurlState.LeftPage ) {
                // The direction runs from the anchor to the pointer. With no active curl it keeps
                // its last value and only the position changes.
                this._curlDir.X = this._curlPos.X - this._dragStartPos.X;
                this._curlDir.Y = this._curlPos.Y - this._dragStartPos.Y;
                var dist = (float) Math.Sqrt(this._curlDir.X * this._curlDir.X + this._curlDir.Y * this._curlDir.Y);
                var pageWidth = _renderer.GetPageRectRight().Width();
                var sqrt2 = pageWidth * 2;
                double mm = radius * Math.PI;
                // Near the end of the travel (twice the page width), the half-circumference mm
                // shrinks to the distance left and the radius shrinks with it, so the page lies
                // flat when it reaches the far side.
                if( dist > sqrt2 - mm ) {
                    mm = Math.Max(sqrt2 - dist, 0);
                    radius = mm / Math.PI;
                }

                // Past the first half-circumference, the curl point sits halfway between the
                // finger and the point mm along the drag. For example, with page width 1.5, radius
                // 0.1 gives mm of about 0.314; a 1.0 drag moves the point back by (1.0 - 0.314) /
                // 2, about 0.343.
                if( dist >= mm ) {
                    var translate = (dist - mm) / 2;
                    this._curlPos.X -= (float) (this._curlDir.X * translate / dist);
                    this._curlPos.Y -= (float) (this._curlDir.Y * translate / dist);
                }
                else {
                    // For short drags the point is pushed forward along a sine profile, which
                    // rises from 0 and returns to 0 at dist = mm.
                    var angle = Math.PI * Math.Sqrt(dist / mm);
                    var translate = radius * Math.Sin(angle);
                    this._curlPos.X += (float) (this._curlDir.X * translate / dist);
                    this._curlPos.Y += (float) (this._curlDir.Y * translate / dist);
                }
            }
            this.SetCurlPos(this._curlPos, this._curlDir, radius);
        }

        /// <summary>
        /// Starts the book-opening sequence. For 1.5 s the left page is hidden and the right and
        /// turning meshes are held by Turn(0) and TurnB(0). CurlRenderer_OnDrawFrame then starts a
        /// forward turn that runs 0.25 s and ends with PageCurl_OnBookOpeningAnimationComplete.
        /// </summary>
        public void PlayBookOpeningAnimation() {
            lock( this.LockObj ) {
                this._pageLeft.Enabled = false;
                this._pageRight.Enabled = true;
                this._pageCurl.Enabled = true;
                this._animationStartTime = DateTime.Now.Ticks;
                this._animationDurationTime = DURATION_BOOK_OPENING_DELAY;
                this._animateBookOpen = false;
                this._animateBookOpenDelay = true;
                this.IsAnimating = true;
                // _animateBookOpenDelay is already set, so UpdatePageRects uses the RightPage
                // texture layout.
                this.UpdatePageRects();
                this._pageRight.TurnB(0);
                this._pageCurl.Turn(0);
                this.RequestRender();
            }
        }

        /// <summary>
        /// Hands hotspot outlines to the renderer and redraws.
        /// </summary>
        public void DrawHotspotAreas(List<System.Drawing.Point[]> drawableHotspots) {
            _renderer.SetDrawableHotspots(drawableHotspots);
            this.RequestRender();
        }

        /// <summary>
        /// Pass-throughs that get page and placeholder bitmaps from the host.
        /// </summary>
        public Bitmap GetBitmap(string imageUrl) {
            return this._spreadsApplication.PageCurl_GetBitmap(imageUrl);
        }

        public Bitmap GetPlaceholderBitmap() {
            return this._spreadsApplication.PageCurl_GetPlaceholderBitmap();
        }

        public bool OnDoubleTap(MotionEvent e) {
            return false;
        }

        /// <summary>
        /// A double tap turns long-press detection off until the next OnDown, so the second tap
        /// held down is not also reported as a long press.
        /// </summary>
        public bool OnDoubleTapEvent(MotionEvent e) {
            // disable longpress?
            this.gestureDetector.IsLongpressEnabled = false;

            return false;
        }

        public bool OnSingleTapConfirmed(MotionEvent e) {
            return false;
        }

        /// <summary>
        /// Callbacks the view makes into its host. The Turning and Entering/Exiting calls mark the
        /// start of an animation; the Complete and Entered/Exited calls mark its end; the Has and
        /// Is queries decide whether a gesture may start.
        /// </summary>
        public interface ISpreadsApplication {
            void PageCurl_SurfaceReady();

            bool PageCurl_HasNextPage();

            bool PageCurl_HasPreviousPage();

            void PageCurl_TurningToNextPage(bool initiatedByTouchEvent);

            void PageCurl_TurnToNextPageComplete();

            void PageCurl_TurningToPreviousPage(bool initiatedByTouchEvent);

            void PageCurl_TurnToPreviousPageComplete();

            void PageCurl_CancellingPageTurn();

            void PageCurl_CancelPageTurnComplete();

            bool PageCurl_IsFullscreenEnabled();

            void PageCurl_EnteringFullscreenMode();

            void PageCurl_EnteredFullscreenMode();

            void PageCurl_ExitingFullscreenMode();

            void PageCurl_ExitedFullscreenMode();

            void PageCurl_OnBookOpeningAnimationComplete();

            void PageCurl_onSizeChanged(int width, int height);

            void PageCurl_Pressed(float touchEventX, float touchEventY);

            void PageCurl_LongPressed(float touchEventX, float touchEventY);

            Bitmap PageCurl_GetBitmap(string imageUrl);

            Bitmap PageCurl_GetPlaceholderBitmap();
        }

        /// <summary>
        /// Leaves fullscreen at once, without animation: the zoom is reset and the default
        /// rectangle is applied. Fullscreen exit by pinch is allowed again.
        /// </summary>
        public void ExitFullscreenMode() {
            this._allowFullscreenExit = true;

            this._fullscreenModeToggled = false;
            this._inFullscreenMode = false;
            this._fullscreenScaleFactor = 1;
            this._fullscreenStartingScaleFactor = 1;

            _renderer.SetRenderLocation(this._renderLocationDefault);
            this.RequestRender();
        }

        /// <summary>
        /// Enters fullscreen at once, unzoomed. allowFullscreenExit decides whether a pinch-in may
        /// leave it again.
        /// </summary>
        public void SetInFullscreenMode(bool allowFullscreenExit) {
            this._allowFullscreenExit = allowFullscreenExit;
            this._fullscreenModeToggled = false;
            this._inFullscreenMode = true;
            this._fullscreenScaleFactor = 1;
            this._fullscreenStartingScaleFactor = 1;

            _renderer.SetRenderLocation(this._renderLocationFullscreen);
            this.RequestRender();
        }

        /// <summary>
        /// Stops drawing the GL view after the opening sequence, but only if no curl has started in
        /// the meantime.
        /// </summary>
        public void PostBookOpenAnimationsCompleted() {
            if( this._curlState == CurlState.None ) {
                _renderer.DrawView = false;
                this._pageCurl.Enabled = false;
                this.RequestRender();
            }
        }

        /// <summary>
        /// Stops drawing the GL view; the rest of this method is a single redraw request.
        /// </summary>
        public void FullscreenImageReady() {
            _renderer.DrawView = false;
            this.RequestRender();
        }

        /// <summary>
        /// Moves animation state on by one frame. It sends deferred TurnPage notifications, runs
        /// the book-opening delay, and either applies the end of the current animation or places
        /// the curl or render rectangle at the eased fraction of its duration.
        /// </summary>
        public void CurlRenderer_OnDrawFrame() {
            if( this._dispatchTurningToPreviousPageOnRender ) {
                this._spreadsApplication.PageCurl_TurningToPreviousPage(false);
                this._dispatchTurningToPreviousPageOnRender = false;
            }

            if( this._dispatchTurningToNextPageOnRender ) {
                this._spreadsApplication.PageCurl_TurningToNextPage(false);
                this._dispatchTurningToNextPageOnRender = false;
            }

            long currentTime = DateTime.Now.Ticks;
            // During the opening delay, the meshes are held at Turn(0) each frame until 1.5 s have
            // passed. Then IsAnimating is cleared so TurnPage is not refused, and a forward turn
            // starts whose duration is changed to DURATION_BOOK_OPENING.
            if( this._animateBookOpenDelay ) {
                if( currentTime >= this._animationStartTime + this._animationDurationTime ) {
                    this._animateBookOpenDelay = false;
                    this.IsAnimating = false;
                    this.TurnPage(PageTurnDirection.Forwards);
                    this._pageRight.TurnB(0);
                    this._pageCurl.Turn(0);
                    this._pageLeft.Enabled = false;
                    this._animationDurationTime = DURATION_BOOK_OPENING;
                    this._animateBookOpen = true;
                }
                else {
                    this._pageRight.TurnB(0);
                    this._pageCurl.Turn(0);
                }
                this.RequestRender();
                return;
            }
            // Without an animation there is nothing to move on, and no redraw is requested.
            if( !this.IsAnimating ) {
                return;
            }
            if( currentTime >= this._animationStartTime + this._animationDurationTime ) {

                // ----------------------
                //  Set Fullscreen State
                // ----------------------

                if( this._animationTargetEvent == ENTER_FULLSCREEN ) {
                    // The end of a fullscreen transition fixes the target rectangle exactly,
                    // because the last eased frame may stop short of it.
                    this.IsAnimating = false;
                    _renderer.SetRenderLocation(this._renderLocationFullscreen);
                    this.RequestRender();

                    _renderer.DrawView = true;
                    this._spreadsApplication.PageCurl_EnteredFullscreenMode();
                    return;
                }
                else if( this._animationTargetEvent == EXIT_FULLSCREEN ) {
                    this.IsAnimating = false;
                    _renderer.SetRenderLocation(this._renderLocationDefault);
                    this.RequestRender();
                    this._spreadsApplication.PageCurl_ExitedFullscreenMode();
                    return;
                }
                else if( this._touchGestureInProgress ) {
                    // A pickup animation ended while the finger is still down: the curl is placed
                    // at the finger's position, and later Moves follow it directly.
                    this.UpdateCurlPos(this._animationTarget);
                }
                else {
                    // A finished turn or cancel puts both flat meshes back to the resting layout
                    // and hides the turning mesh. tempAction records which outcome to report.
                    string tempAction = null;

                    // Reaching the right edge completes a backward turn only if the left page was
                    // curling; a RightPage curl that returns right was cancelled.
                    if( this._animationTargetEvent == SET_CURL_TO_RIGHT ) {
                        this._pageCurl.Enabled = false;
                        this._pageLeft.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
                        this._pageLeft.SetRect(_renderer.GetPageRectLeft());
                        this._pageLeft.Reset(false);
                        this._pageRight.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
                        this._pageRight.SetRect(_renderer.GetPageRectRight());
                        this._pageRight.Reset(false);
                        if( this._curlState == CurlState.LeftPage ) {
                            tempAction = "turnedToPrevious";
                        }
                    }
                    else if( this._animationTargetEvent == SET_CURL_TO_LEFT ) {
                        this._pageCurl.Enabled = false;
                        this._pageLeft.SetTextures(CurlMesh.Texture.CurrentPageLeft, CurlMesh.Texture.PreviousPageRight);
                        this._pageLeft.SetRect(_renderer.GetPageRectLeft());
                        this._pageLeft.Reset(false);
                        this._pageRight.SetTextures(CurlMesh.Texture.CurrentPageRight, CurlMesh.Texture.NextPageLeft);
                        this._pageRight.SetRect(_renderer.GetPageRectRight());
                        this._pageRight.Reset(false);


                        // Reaching the left edge from a RightPage curl is a forward turn, or the
                        // end of the opening sequence when _animateBookOpen is set.
                        if( this._curlState == CurlState.RightPage ) {
                            if( this._animateBookOpen ) {
                                tempAction = "openAnimation";
                            }
                            else {
                                tempAction = "turnedToNext";
                            }
                        }
                    }

                    // The curl is over whatever the outcome, so the next drag can start a new one.
                    this._curlState = CurlState.None;

                    _renderer.DrawView = false;
                    // The opening sequence rotates textures like a forward turn, shows the left
                    // page again and keeps the view drawing, unlike the other outcomes.
                    if( tempAction == "openAnimation" ) {
                        this._animateBookOpen = false;
                        this._pageLeft.Enabled = true;
                        this._textures.RotateTextureForPageTurnedForwards();

                        this._spreadsApplication.PageCurl_OnBookOpeningAnimationComplete();
                        _renderer.DrawView = true;


                    }
                    else if( tempAction == "turnedToNext" ) {
                        this._textures.RotateTextureForPageTurnedForwards();
                        this._spreadsApplication.PageCurl_TurnToNextPageComplete();
                    }
                    else if( tempAction == "turnedToPrevious" ) {
                        this._textures.RotateTextureForPageTurnedBackwards();
                        this._spreadsApplication.PageCurl_TurnToPreviousPageComplete();
                    }
                    else {
                        // Any other ending, including a left-page return, a right-page return or
                        // an animation with no turn event, is reported as a cancel.
                        this._spreadsApplication.PageCurl_CancellingPageTurn();
                    }
                }

                this.IsAnimating = false;
                this.RequestRender();
                return;
            }
            // Each frame recomputes the position from the source, so rounding does not build up
            // over frames.
            this._animatePointerPos.Set(this._animationSource);
            // The square root of elapsed over duration eases the motion: fast at first, slow at
            // the end. Half the duration gives about 0.707, a quarter gives 0.5.
            var interpTime = (float) Math.Sqrt((currentTime - this._animationStartTime) / (double) this._animationDurationTime);

            // During the opening turn the meshes are driven by Turn and TurnB with the eased
            // fraction instead of by a curl position.
            if( this._animateBookOpen ) {
                this._pageCurl.Turn(interpTime);
                this._pageRight.TurnB(interpTime);
                this.RequestRender();
            }
            else if( this._animationTargetEvent == ENTER_FULLSCREEN ) {
                // Interpolates position and size from the default to the fullscreen rectangle. For
                // example, a Left going from 100 to 0 at fraction 0.5 gives 50.
                var renderScreenDistanceNudgeLeft = this._renderLocationDefault.Left + (this._renderLocationFullscreen.Left - this._renderLocationDefault.Left) * interpTime;
                var renderScreenDistanceNudgeTop = this._renderLocationDefault.Top + (this._renderLocationFullscreen.Top - this._renderLocationDefault.Top) * interpTime;

                var renderWidthNudge = this._renderLocationDefault.Width() + (this._renderLocationFullscreen.Width() - this._renderLocationDefault.Width()) * interpTime;
                var renderHeightNudge = this._renderLocationDefault.Height() + (this._renderLocationFullscreen.Height() - this._renderLocationDefault.Height()) * interpTime;

                RectF newRenderLocation = new RectF(renderScreenDistanceNudgeLeft, renderScreenDistanceNudgeTop, renderScreenDistanceNudgeLeft + renderWidthNudge, renderScreenDistanceNudgeTop + renderHeightNudge);
                _renderer.SetRenderLocation(newRenderLocation);
                this.RequestRender();
            }
            else if( this._animationTargetEvent == EXIT_FULLSCREEN ) {
                var renderScreenDistanceNudgeLeft = this._renderLocationFullscreen.Left + (this._renderLocationDefault.Left - this._renderLocationFullscreen.Left) * interpTime;
                var renderScreenDistanceNudgeTop = this._renderLocationFullscreen.Top + (this._renderLocationDefault.Top - this._renderLocationFullscreen.Top) * interpTime;

                var renderWidthNudge = this._renderLocationFullscreen.Width() + (this._renderLocationDefault.Width() - this._renderLocationFullscreen.Width()) * interpTime;
                var renderHeightNudge = this._renderLocationFullscreen.Height() + (this._renderLocationDefault.Height() - this._renderLocationFullscreen.Height()) * interpTime;

                RectF newRenderLocation = new RectF(renderScreenDistanceNudgeLeft, renderScreenDistanceNudgeTop, renderScreenDistanceNudgeLeft + renderWidthNudge, renderScreenDistanceNudgeTop + renderHeightNudge);
                _renderer.SetRenderLocation(newRenderLocation);
                this.RequestRender();
            }
            else{
                // Linear step from source toward target by the eased fraction. For example, a
                // source X of 0.9, a target of -1.0 and a fraction of 0.5 give -0.05.
                this._animatePointerPos.X += (this._animationTarget.X - this._animationSource.X) * interpTime;
                this._animatePointerPos.Y += (this._animationTarget.Y - this._animationSource.Y) * interpTime;
                this.UpdateCurlPos(this._animatePointerPos);
            }
        }
    }
}
