using UnityEngine;

/// <summary>
/// The container of a scheme's command batches in the scene.
/// </summary>
public class BatchRepository : MonoBehaviour
{
}
