/*
 * Drives a swinging power gauge. Once started, an arrow oscillates between its start angle and 90
 * degrees below it, and a label shows the matching force from 0 to 100 percent. StartGauge enables
 * the component, OnEnable resets the swing and shows the menu, Update moves the arrow, and
 * GaugeStop freezes it and reports to the touch callback. A Failure game event stops the gauge and
 * hides it.
 */
using UnityEngine;

public class GaugeSystem : MonoBehaviour 
{
	public GameObject gaugeMenu;
	public GameObject gaugeArrowCenter;
	public UILabel forceLabel;	
	public AnimationCurve speedCurve;

	private System.Action<Vector3> touchCallBack;
	private float counter;
	private bool touchDetected;

	/// <summary>
	/// Full swing in degrees; the arrow's offset from startZ stays between -maxDegree and 0.
	/// </summary>
	private float maxDegree = 90f;	
	private float startZ;
	private float currentForce;

	private FootballGameEvents gameEvents;
	
	void Start()
	{
		// Keeps Update idle until StartGauge re-enables the component. If the component begins
		// enabled, OnEnable has already run once, so DeactivateMenu here hides the menu it showed.
		enabled = false;
		startZ = gaugeArrowCenter.transform.eulerAngles.z;
		DeactivateMenu();
	}	

	void OnEnable()
	{
        currentForce = 0;
        counter = 0;
        touchDetected = false;
        gaugeMenu.SetActive(true);
        
        // Subscription is skipped when no football event component is registered; GaugeStop and
        // OnDestroy then have nothing to unsubscribe.
        if (GameplayComponents.Instance.Contains(StaticConf.GameComponentsID.FootballGameEvents))
        {
            gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
            gameEvents.Subscribe(this.GetInstanceID(), GameEventsUtils.GetFlagsByEvents(GameEvent.Failure), OnGameEvent);
        }
	}

    void OnDestroy()
    {
        if (gameEvents != null)
        {
            gameEvents.Unsubscribe(this.GetInstanceID());
        }
    }
	
	public System.Action<Vector3> TouchCallBack 
	{
        set
        {
            touchCallBack = value;
        }
	}
	
	public void StartGauge()
	{
		enabled = true;
	}
	
	void Update()
	{
        // With a zero time scale the step below would divide by zero, so a paused game freezes the
        // gauge.
        if (Time.timeScale > 0)
        {
            // The swing is -45 + sin(counter) * -45, which runs from 0 to -90. At counter 0 it is
            // -45, so the label reads -round(-45/90*100) = 50 %.
            float swingValue = -(maxDegree / 2f) + Mathf.Sin(counter) * -(maxDegree / 2f);
            float finalValue = swingValue;

            gaugeArrowCenter.transform.eulerAngles = Vector3.right * gaugeArrowCenter.transform.eulerAngles.x
                                                   + Vector3.up * gaugeArrowCenter.transform.eulerAngles.y
                                                   + Vector3.forward * (startZ + finalValue);

            currentForce = finalValue;
            // Dividing by the time scale cancels Unity's scaling of deltaTime, so the arrow's
            // speed ignores slow motion; speedCurve receives the force fraction, from 0 to 1.
            counter += Time.deltaTime * speedCurve.Evaluate(-currentForce / maxDegree) / Time.timeScale;

            forceLabel.text = (-Mathf.Round(currentForce / maxDegree * 100f)).ToString() + " % ";
        }
	}	

	public void GaugeStop()
	{
        if (gameEvents != null)
        {
            gameEvents.Unsubscribe(this.GetInstanceID());
            gameEvents = null;
        }
        
        touchDetected = true;
        
        // Disabling stops Update, so the arrow stays where it was stopped.
        enabled = !touchDetected;

		if(touchCallBack != null)
		{
			touchCallBack(calculateArrowPosition());
		}
	}
	
	private Vector3 calculateArrowPosition()
	{
        return Vector3.zero;
	}
	
	public void DeactivateMenu()
	{		
		gaugeMenu.SetActive(false);	
        gaugeArrowCenter.transform.eulerAngles = Vector3.right * gaugeArrowCenter.transform.eulerAngles.x
                                               + Vector3.up * gaugeArrowCenter.transform.eulerAngles.y
                                               + Vector3.forward * startZ;
	}	

	private void OnGameEvent(GameEvent iEvent, object iParam)
	{
        GaugeStop();
        DeactivateMenu();
	}	
}
