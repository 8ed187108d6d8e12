namespace ZendaTra
{
	using UnityEngine;

	/// <summary>
	/// Runs in edit mode too, so the scale is applied in the editor without entering play mode.
	/// </summary>
	[ExecuteInEditMode]
	public class Scaler : MonoBehaviour 
	{
		public float maxWidth = 1.0f;
		public float maxHeight = 1.0f;

		void Update () 
		{
			RectTransform thisRect = GetComponent<RectTransform>();
			RectTransform parentRect =  transform.parent ? transform.parent.GetComponent<RectTransform>() : null;
			
			float scaleW = 1.0f;
			float w = thisRect.rect.width;
			float parentWidth = parentRect != null ? parentRect.rect.width : 0f;
			
			// A zero-size rect, or one with no parent rect, keeps scale 1. Scale only shrinks, never
			// enlarges: a 400 wide rect in a 200 wide parent with maxWidth 1 gives 0.5.
			if (w > 0 && parentRect != null) 
				scaleW = Mathf.Min(1.0f, parentWidth * maxWidth / w);	

			float scaleH = 1.0f;
			float h = thisRect.rect.height;
			float parentHeight = parentRect != null ? parentRect.rect.height : 0f;
			if (h > 0 && parentRect != null) 
				scaleH = Mathf.Min(1.0f, parentHeight * maxHeight  / h);

			// The smaller factor wins so the rect fits both limits while keeping its aspect ratio.
			float scale = Mathf.Min(scaleW, scaleH);
			transform.localScale = new Vector3(scale, scale, 1);
		}
	}
}
