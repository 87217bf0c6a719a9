/*
 * Keeps the OpenGL textures for a page-curl view: four texture slots, where slots 0 to 2 hold the
 * previous, current and next page bitmaps and slot 3 holds a placeholder image. Callers set each
 * page's image URL and rotate the three page roles when a page turns. OnDrawFrame, called with the
 * GL context, then creates the slots when needed and uploads any bitmap still missing. Bitmaps
 * come from the CurlView, and the getters report each page's texture id and texture rect for
 * drawing.
 */
using Android.Graphics;
using Android.Opengl;
using Javax.Microedition.Khronos.Opengles;
using System;

namespace AlmeTix.Android.Controls.PageCurl
{
	public class CurlTextures
	{
		CurlView _curlView;

		/// <summary>
		/// These three arrays are indexed by slot and all have length four. An entry in
		/// _textureImageUrls names the bitmap currently uploaded to that slot, and it changes only
		/// when that slot is overwritten.
		/// </summary>
		int[]		_textureIds;
		string[]	_textureImageUrls;
		RectF[]		_textureRects;

		int _placeholderTextureId;

		/// <summary>
		/// A page id of -1 means the page has no image. The placeholder id means the image is
		/// wanted but not yet uploaded.
		/// </summary>
		int _prevPageTextureId;
		int _currentPageTextureId;
		int _nextPageTextureId;

		string _prevPageImageUrl;
		string _currentPageImageUrl;
		string _nextPageImageUrl;

		public bool RecreateTextures { get; set; }

		/// <summary>
		/// Holds the URL of the page that last left the three-page window through a rotation. It is
		/// static, so all instances share it, as they share the three bitmap fields below.
		/// </summary>
		public static string DisposableUrl;
		static Bitmap prevBitmap;
		static Bitmap nextBitmap;
		static Bitmap currentBitmap;

		/// <summary>
		/// For example, with prev=A on t1, current=B on t2 and next=C on t3, this leaves prev=B on
		/// t2 and current=C on t3, with next empty on the placeholder. DisposableUrl becomes A.
		/// Texture t1 is no longer referenced, so GetNextFreeTextureIndex can reuse its slot.
		/// </summary>
		public void RotateTextureForPageTurnedForwards()
		{
			DisposableUrl = _prevPageImageUrl;
			_prevPageImageUrl = _currentPageImageUrl;
			_prevPageTextureId = _currentPageTextureId;

			_currentPageImageUrl = _nextPageImageUrl;
			_currentPageTextureId = _nextPageTextureId;

			_nextPageImageUrl = null;
			_nextPageTextureId = _placeholderTextureId;
		}
		public void RotateTextureForPageTurnedBackwards()
		{
			DisposableUrl = _nextPageImageUrl;
			_nextPageImageUrl = _currentPageImageUrl;
			_nextPageTextureId = _currentPageTextureId;

			_currentPageImageUrl = _prevPageImageUrl;
			_currentPageTextureId = _prevPageTextureId;
			 
			_prevPageImageUrl = null;
			_prevPageTextureId = _placeholderTextureId;
		}

		/// <summary>
		/// If the URL is already uploaded in slots 0 to 2, the existing texture is reused.
		/// Otherwise the page gets the placeholder, so OnDrawFrame will upload it, or -1 for a null
		/// or empty URL. Passing the same URL again changes nothing.
		/// </summary>
		public void SetPreviousPageImageUrl(string imageUrl)
		{
			if (_prevPageImageUrl != imageUrl) {
				_prevPageImageUrl = imageUrl;
				bool found = false;
				if (_textureImageUrls != null) {
					for (int i = 0; i < 3; i++) {
						if (!string.IsNullOrEmpty(imageUrl) && _textureImageUrls[i] == imageUrl) {
							_prevPageTextureId = _textureIds[i];
							found = true;
							break;
						}
					}
				}
				if (! found) {
					_prevPageTextureId = string.IsNullOrEmpty(imageUrl) ? -1 : _placeholderTextureId;
				}
			}
		}
		public void SetCurrentPageImageUrl(string imageUrl)
		{
			if (_currentPageImageUrl != imageUrl) {
				_currentPageImageUrl = imageUrl;
				bool found = false;
				if (_textureImageUrls != null) {
					for (int i = 0; i < 3; i++) {
						if (!string.IsNullOrEmpty(imageUrl) && _textureImageUrls[i] == imageUrl) {
							_currentPageTextureId = _textureIds[i];
							found = true;
							break;
						}
					}
				}
				if (!found) {
					_currentPageTextureId = string.IsNullOrEmpty(imageUrl) ? -1 : _placeholderTextureId;
				}
			}
		}
		public void SetNextPageImageUrl(string imageUrl)
		{
			if (_nextPageImageUrl != imageUrl) {
				_nextPageImageUrl = imageUrl;
				bool found = false;
				if (_textureImageUrls != null) {
					for (int i = 0; i < 3; i++) {
						if (!string.IsNullOrEmpty(imageUrl) && _textureImageUrls[i] == imageUrl) {
							_nextPageTextureId = _textureIds[i];
							found = true;
							break;
						}
					}
				}
				if (!found) {
					_nextPageTextureId = string.IsNullOrEmpty(imageUrl) ? -1 : _placeholderTextureId;
				}
			}
		}

		public CurlTextures(CurlView curlView)
		{
			_curlView = curlView;
		}
		/// <summary>
		/// A slot is free when no page refers to its texture id. Slot 3, the placeholder, is never
		/// checked.
		/// </summary>
		int GetNextFreeTextureIndex()
		{
			for (int i = 0; i < 3; i++) {
				if (_textureIds[i] != _prevPageTextureId && _textureIds[i] != _currentPageTextureId && _textureIds[i] != _nextPageTextureId) {
					return i;
				}
			}
			throw new Exception("No free texture slots");
		}
		public int GetPrevPageTextureId()
		{
			return _prevPageTextureId;
		}
		/// <summary>
		/// The loop covers all four slots, the placeholder included. If there are no textures yet,
		/// or the page has no image, the full unit rect is returned. If the id matches no slot, the
		/// result is null.
		/// </summary>
		public RectF GetPrevPageTextureRect()
		{
			if (_textureIds == null || _prevPageTextureId == -1) {
				return new RectF(0, 0, 1, 1);
			}
			for (int i = 0; i < 4; i++) {
				if (_prevPageTextureId == _textureIds[i]) {
					return _textureRects[i];
				}
			}
			return null;
		}
		public RectF GetCurrentPageTextureRect()
		{
			if (_textureIds == null || _currentPageTextureId == -1) {
				return new RectF(0, 0, 1, 1);
			}
			for (int i = 0; i < 4; i++) {
				if (_currentPageTextureId == _textureIds[i]) {
					return _textureRects[i];
				}
			}
			return null;
		}
		public RectF GetNextPageTextureRect()
		{
			if (_textureIds == null || _nextPageTextureId == -1) {
				return new RectF(0, 0, 1, 1);
			}
			for (int i = 0; i < 4; i++) {
				if (_nextPageTextureId == _textureIds[i]) {
					return _textureRects[i];
				}
			}
			return null;
		}
		public RectF GetPlaceholderTextureRect()
		{
			if (_textureIds == null || _placeholderTextureId == -1) {
				return new RectF(0, 0, 1, 1);
			}
			for (int i = 0; i < 4; i++) {
				if (_placeholderTextureId == _textureIds[i]) {
					return _textureRects[i];
				}
			}
			return null;
		}
		public int GetCurrentPageTextureId()
		{
			return _currentPageTextureId;
		}
		public int GetNextPageTextureId()
		{
			return _nextPageTextureId;
		}
		public int GetPlaceholderTextureId()
		{
			return _placeholderTextureId;
		}
		/// <summary>
		/// Must run on the GL thread that owns gl. It returns true when textures were created or
		/// recreated, when a bitmap was uploaded, or when a page was switched to the placeholder.
		/// </summary>
		public bool OnDrawFrame(IGL10 gl)
		{
			bool didCreateBitmap = false;
			
			if (RecreateTextures) {
				if (_textureIds != null) {
					// All four names are deleted, and every page id is reset to -1. The creation
					// block below then builds the whole set again in this same call.
					gl.GlDeleteTextures(4, _textureIds, 0);
					_textureImageUrls = null;
					_textureRects = null;
					_textureIds = null;
				}

				_prevPageTextureId = -1;
				_currentPageTextureId = -1;
				_nextPageTextureId = -1;
				_placeholderTextureId = -1;

				RecreateTextures = false;
				didCreateBitmap = true;
			}

			if (_textureIds == null) {

				_textureImageUrls = new string[4];
				_textureRects = new RectF[] {
					new RectF(0, 0, 1, 1),
					new RectF(0, 0, 1, 1),
					new RectF(0, 0, 1, 1),
					new RectF(0, 0, 1, 1),
				};



				_textureIds = new int[4];
				// Each slot gets linear filtering and clamp-to-edge wrapping. Only slot 3 receives
				// an image right away.
				gl.GlGenTextures(4, _textureIds, 0);

				for (int i = 0; i < 4; i++) {
					gl.GlBindTexture(GL10.GlTexture2d, _textureIds[i]);
					gl.GlTexParameterf(GL10.GlTexture2d, GL10.GlTextureMinFilter, GL10.GlLinear);
					gl.GlTexParameterf(GL10.GlTexture2d, GL10.GlTextureMagFilter, GL10.GlLinear);
					gl.GlTexParameterf(GL10.GlTexture2d, GL10.GlTextureWrapS, GL10.GlClampToEdge);
					gl.GlTexParameterf(GL10.GlTexture2d, GL10.GlTextureWrapT, GL10.GlClampToEdge);
				}

				gl.GlBindTexture(GL10.GlTexture2d, _textureIds[3]);
				GLUtils.TexImage2D(GL10.GlTexture2d, 0, _curlView.GetPlaceholderBitmap(), 0);
				_textureImageUrls[3] = "placeholder";
				_placeholderTextureId = _textureIds[3];

				didCreateBitmap = true;
			}

			// Prev, current and next are processed in that order. Each upload updates its page id
			// before the next free-slot lookup, so two pages never take the same slot.
			if (! string.IsNullOrEmpty(_prevPageImageUrl)) {
				if (_prevPageTextureId == _placeholderTextureId || _prevPageTextureId == -1) {
					// GetBitmap is asked again on every frame, for as long as this page shows the
					// placeholder or -1.
					prevBitmap = _curlView.GetBitmap(_prevPageImageUrl);
					if (prevBitmap != null) {
						int index = GetNextFreeTextureIndex();
						gl.GlBindTexture(GL10.GlTexture2d, _textureIds[index]);
						GLUtils.TexImage2D(GL10.GlTexture2d, 0, prevBitmap, 0);
						_textureImageUrls[index] = _prevPageImageUrl;
						_prevPageTextureId = _textureIds[index];
						// GLUtils.TexImage2D has already copied the pixels into GL by this point.
						// Only mutable bitmaps are recycled here, and immutable ones are left to
						// their owner.
						if (prevBitmap.IsMutable) {
							prevBitmap.Recycle();
							prevBitmap.Dispose();
							prevBitmap = null;
						}
						didCreateBitmap = true;
					} else if (_prevPageTextureId != _placeholderTextureId) {
						_prevPageTextureId = _placeholderTextureId;
						didCreateBitmap = true;
					}
				}
			}

			// Runs the same steps as the previous page, after it, so the slot chosen here avoids
			// the one just taken.
			if (!string.IsNullOrEmpty(_currentPageImageUrl)) {
				if (_currentPageTextureId == _placeholderTextureId || _currentPageTextureId == -1) {
					currentBitmap = _curlView.GetBitmap(_currentPageImageUrl);
					if (currentBitmap != null) {
						int index = GetNextFreeTextureIndex();
						gl.GlBindTexture(GL10.GlTexture2d, _textureIds[index]);
						GLUtils.TexImage2D(GL10.GlTexture2d, 0, currentBitmap, 0);
						_textureImageUrls[index] = _currentPageImageUrl;
						_currentPageTextureId = _textureIds[index];
						if (currentBitmap.IsMutable) {
							currentBitmap.Recycle();
							currentBitmap.Dispose();
							currentBitmap = null;
						}
						didCreateBitmap = true;
					} else if (_currentPageTextureId != _placeholderTextureId) {
						_currentPageTextureId = _placeholderTextureId;
						didCreateBitmap = true;
					}
				}
			}

			// Runs the same steps again for the next page. This is the last of the three uploads
			// in a frame.
			if (!string.IsNullOrEmpty(_nextPageImageUrl)) {
				if (_nextPageTextureId == _placeholderTextureId || _nextPageTextureId == -1) {
					nextBitmap = _curlView.GetBitmap(_nextPageImageUrl);
					if (nextBitmap != null) {
						int index = GetNextFreeTextureIndex();
						gl.GlBindTexture(GL10.GlTexture2d, _textureIds[index]);
						GLUtils.TexImage2D(GL10.GlTexture2d, 0, nextBitmap, 0);
						_textureImageUrls[index] = _nextPageImageUrl;
						_nextPageTextureId = _textureIds[index];
						if (nextBitmap.IsMutable) {
							nextBitmap.Recycle();
							nextBitmap.Dispose();
							nextBitmap = null;
						}
						didCreateBitmap = true;
					} else if (_nextPageTextureId != _placeholderTextureId) {
						_nextPageTextureId = _placeholderTextureId;
						didCreateBitmap = true;
					}
				}
			}
			return didCreateBitmap;
		}
		/// <summary>
		/// Rounds up to a power of two by spreading the highest set bit into every lower bit. For
		/// example, 300 becomes 299, the shifts fill it to 511, and the result is 512. An input of
		/// 512 also returns 512.
		/// </summary>
		private int GetNextHighestPO2(int n)
		{
			n -= 1;
			n = n | (n >> 1);
			n = n | (n >> 2);
			n = n | (n >> 4);
			n = n | (n >> 8);
			n = n | (n >> 16);
			n = n | n;
			return n + 1;
		}
	}

}
