using UnityEngine;

namespace UIMenu
{
	public class UIMatchGrid : UIGridFiller
	{
		// Use this for initialization
		void Start ()
		{
			transform.parent.GetComponent<UIWidget>().autoResizeBoxCollider=true;
		}

		/// <summary>
		/// DestroyImmediate removes the rows at once, so a refill in the same frame does not find
		/// the old children.
		/// </summary>
		public void CleanElems()
		{
			//-Begin Clean Elems-//
			foreach( UIMatchElem thisOne in GetComponentsInChildren< UIMatchElem >() )
			{
				DestroyImmediate( thisOne.gameObject );
			}
				
			elemsGameObject.Clear();
			//-End CleanElems-//
		}
	}
}
