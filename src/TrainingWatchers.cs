using System;
using UnityEngine;

/// <summary>
/// What the training HUD follows (a game component): the bounces left in a vision training, the
/// points of a points training and the training time.
/// </summary>
public class TrainingWatchers : MonoBehaviour
{
	public readonly TrainingWatcherComponents trainingWatcherComponents = new TrainingWatcherComponents();

	public event Action<float> UpdateTrainTime;
}

public class TrainingWatcherComponents
{
	public readonly HitAreaWatcher hitAreaWatcher = new HitAreaWatcher();
	public readonly TrainingPointsWatcher trainingPointsWatcher = new TrainingPointsWatcher();
}

/// <summary>
/// Counts the hits still needed on the bounce areas; OnHitArea gets the count left.
/// </summary>
public class HitAreaWatcher
{
	public int Hit;
	public event Action<int> OnHitArea;
}

/// <summary>
/// The points scored in a points training; UpdateTrainPoints gets the total and the increase.
/// </summary>
public class TrainingPointsWatcher
{
	public int PointsNeeded;
	public event Action<int, int> UpdateTrainPoints;
}
