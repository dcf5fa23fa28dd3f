using UnityEngine;

/// <summary>
/// The heights of the header and footer, so the web view sits between them.
/// </summary>
public class FindRectTransformOffsets : MonoBehaviour {
	public RectTransform header;
	public RectTransform footer;
	public float Top;
	public float Bottom;

	public void CalcDisplayOffesets(){
		Top = header.rect.height;
		Bottom = footer.rect.height;
	}
}
