using System.Collections.Generic;
using UnityEngine;

namespace LifeEvents
{
    /// <summary>
    /// Where on screen something the tutorial comments on is: the indicator points at target.
    /// </summary>
    public class IndicatorInfo
    {
        public readonly Transform target;

        public IndicatorInfo(Transform target)
        {
            this.target = target;
        }
    }

    /// <summary>
    /// The tutorial's commentary: the menus register, per page, the indicator it points at.
    /// </summary>
    public class EventTutorialCommentary
    {
        public enum PageIdx { EnergyBar, Medikit, Speed }

        readonly Dictionary<PageIdx, IndicatorInfo> indicators = new Dictionary<PageIdx, IndicatorInfo>();

        public void AddOrReplaceIndicator(IndicatorInfo indicator, PageIdx page)
        {
            indicators[page] = indicator;
        }
    }
}
