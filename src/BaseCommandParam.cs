using UnityEngine;

/// <summary>
/// Base of the settings assets a command reads its parameters from.
/// </summary>
public class BaseCommandParam : ScriptableObject
{
}
