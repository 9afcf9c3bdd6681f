/*
 * Each frame, shrinks the sibling LayoutElement's preferred size to fit the RectTransform's
 * current rect while keeping the preferred width-to-height ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutElementAspectHelper : MonoBehaviour {

	private LayoutElement layout;
	RectTransform tr;
	bool isWorked = false;
	// Use this for initialization
	void Start () {
		layout = GetComponent<LayoutElement>();
		tr = transform as RectTransform;
	}
	
	// Update is called once per frame
	void Update () {
		float dY = tr.rect.height / layout.preferredHeight;
		float dX = tr.rect.width / layout.preferredWidth;

		if (dY < 0.999f || dX < 0.999f)
			if (dY != dX) {
			// The smaller ratio scales both sides: preferred 200x100 in a 100x100 rect gives dX
			// 0.5 and dY 1, so height becomes 50 and width 100.
			if (dY < dX) {
					layout.preferredWidth *= dY;
					layout.preferredHeight = tr.rect.height;
			} else {
					layout.preferredHeight *= dX;
					layout.preferredWidth = tr.rect.width;
			}
		}
	}
}
