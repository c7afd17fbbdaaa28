using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent (typeof(Canvas))]
[ExecuteInEditMode]
public class scalecanvas : UIBehaviour,ILayoutController,ILayoutSelfController
{
	private RectTransform m_Rect;
	private RectTransform rectTransform
	{
		get
		{
			if (m_Rect == null) { m_Rect = GetComponent<RectTransform> (); }
			return m_Rect;
		}
	}
	private Canvas _can;
	private Canvas canvas
	{
		get
		{
			if (_can == null) { _can = GetComponent<Canvas> (); }
			return _can;
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		SetDirty ();
	}

	protected override void OnDisable ()
	{
		LayoutRebuilder.MarkLayoutForRebuild (rectTransform);
		base.OnDisable ();
	}


	protected override void OnRectTransformDimensionsChange ()
	{
		SetDirty ();
	}

	public void SetLayoutHorizontal ()
	{
		rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 1280);
		canvas.scaleFactor = (Screen.width) / 1280f;
		rectTransform.localScale = new Vector3 ((float)Screen.width / 1280, (float)Screen.height / 720, 1);

	}

	public void SetLayoutVertical ()
	{
		rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, 720);
		canvas.scaleFactor = (Screen.width) / 1280f;
		rectTransform.localScale = new Vector3 ((float)Screen.width / 1280, (float)Screen.height / 720, 1);
	
	}
		
	protected void SetDirty ()
	{
		if (!IsActive ())
			return;

		LayoutRebuilder.MarkLayoutForRebuild (rectTransform);
	}

#if UNITY_EDITOR
	protected override void OnValidate ()
	{
		SetDirty ();
	}
#endif

}
