using UnityEngine;

/// <summary>
/// A group of environment rows that MainEnvironment spawns one after another.
/// </summary>
[System.Serializable]
public class EnvironmentPart
{
    public GameObject[] Parts;
}
