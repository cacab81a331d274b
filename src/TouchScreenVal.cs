/*
 * An empty MonoBehaviour with no fields and no methods.
 */
using UnityEngine;

public class TouchScreenVal : MonoBehaviour {
}
