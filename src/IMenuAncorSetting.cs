/*
 * Anchors one UI widget to the first registered UI root, setting each edge's anchor target and
 * pixel offset when Initialize is called. The component switches itself off in Awake, so it only
 * acts through that explicit call. Each edge changes only when its attach flag is set. The root
 * transform is held just for the length of Initialize.
 */
using UnityEngine;

public class IMenuAncorSetting : MonoBehaviour {
	
	const string rootName = "UI Root (2D)";
	[SerializeField] bool attachLeft = false;
	[SerializeField] int leftOffset;
	
	[SerializeField] bool attachRight = false;
	[SerializeField] int rightOffset;
	
	[SerializeField] bool attachBottom = false;
	[SerializeField] int bottomOffset;
	
	[SerializeField] bool attachTop = false;
	[SerializeField] int topOffset;
	[SerializeField] UIWidget targetToAnchor;

	Transform root;
	
	private void Awake()
	{
		// The component has no per-frame work; anchoring happens only when something calls
		// Initialize.
		enabled = false;
	}
	
	public void Initialize ()
    {
		if(targetToAnchor != null)
		{
			// Initialize needs at least one UI root in the list, because index 0 is read without a
			// check.
			root = UIRoot.list[0].gameObject.transform;
			SetupLeftAnchor();
			SetupRightAnchor();
			SetupBottomAnchor();
			SetupUpAnchor();
			// The root reference is released so the component keeps no link to it once the anchors
			// are set.
			root = null;	

		}
	}
	
	void SetupLeftAnchor()
	{
		if(attachLeft)
		{
			targetToAnchor.leftAnchor.target = root;
			// For example, leftOffset 20 places the widget's left edge 20 units in from the root's
			// left edge.
			targetToAnchor.leftAnchor.absolute = leftOffset;
		}
	}
	
	void SetupRightAnchor()
	{
		if(attachRight)
		{
			targetToAnchor.rightAnchor.target = root;
			targetToAnchor.rightAnchor.absolute = rightOffset;
		}
	}
	
	void SetupBottomAnchor()
	{
		if(attachBottom)
		{
			targetToAnchor.bottomAnchor.target = root;
			targetToAnchor.bottomAnchor.absolute = bottomOffset;
		}
	}
	
	void SetupUpAnchor()
	{
		if(attachTop)
		{
			targetToAnchor.topAnchor.target = root;
			targetToAnchor.topAnchor.absolute = topOffset;
		}
	}
	
	void OnDestory () 
	{
		targetToAnchor = null;
	}
}
