// A small working replacement for the NGUI widget kit, which is on no package registry: written for
// this project from what src/ calls, and only that. Widgets keep their size, colour and content,
// layout moves objects; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = new Color(1, 1, 1, 1);

	/// <summary>The widget's edges in its own pixels, pivot at the middle of its left side: left,
	/// bottom, right, top.</summary>
	public Vector4 drawingDimensions { get { return new Vector4(0, -height / 2f, width, height / 2f); } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	/// <summary>The widget takes the sprite's size.</summary>
	public void MakePixelPerfect()
	{
		if (sprite2D == null) return;
		width = (int)sprite2D.rect.width;
		height = (int)sprite2D.rect.height;
	}
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIGrid : MonoBehaviour
{
	/// <summary>Lays the children out in order, one under the other, a cell of 100 pixels each.</summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(0, -100 * i, 0);
	}
}

public static class SpringPanel
{
	/// <summary>Moves the panel to that position at once.</summary>
	public static void Begin(GameObject go, Vector3 pos, float strength)
	{
		go.transform.localPosition = pos;
	}
}

public static class NGUITools
{
	/// <summary>A copy of the template under the parent, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab, parent.transform.position, Quaternion.identity);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Detaches the object at once, then destroys it at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>The box takes the widget's size.</summary>
	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		Vector4 d = box.GetComponent<UIWidget>().drawingDimensions;
		box.center = new Vector3((d.x + d.z) / 2, (d.y + d.w) / 2, 0);
		box.size = new Vector3(d.z - d.x, d.w - d.y, 0);
	}
}
