// Stand-in for UnityEngine.UI's graphics (Graphic, Text, Image, RawImage): plain state, nothing drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		private float fill = 1f;

		public Sprite sprite;

		public bool preserveAspect;

		public float fillAmount
		{
			get { return this.fill; }
			set { this.fill = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		public void SetNativeSize()
		{
			// This takes the whole texture's size, where Unity takes the size of the sprite's own
			// rect.
			if (this.sprite != null && this.sprite.texture != null)
			{
				((RectTransform)this.transform).sizeDelta = new Vector2(this.sprite.texture.width, this.sprite.texture.height);
			}
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;

		public void SetNativeSize()
		{
			if (this.texture != null)
			{
				((RectTransform)this.transform).sizeDelta = new Vector2(this.texture.width, this.texture.height);
			}
		}
	}
}
