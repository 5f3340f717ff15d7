/*
 * Exposes a skeleton GameObject reference that can be set in the editor.
 */
using UnityEngine;

public class ActorViewAccessor : MonoBehaviour
{
    public GameObject skelon;
}
