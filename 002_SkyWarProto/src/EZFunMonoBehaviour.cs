using UnityEngine;

/// <summary>
/// The project's MonoBehaviour base, under the updaters (UpdateBase).
/// </summary>
public class EZFunMonoBehaviour : MonoBehaviour
{
}
