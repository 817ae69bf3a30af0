/*
 * Unity component with no behaviour beyond an empty public constructor.
 */
using UnityEngine;

  public class RewardFinalBonus :  MonoBehaviour 
{
    public RewardFinalBonus()
  {
  }
}
