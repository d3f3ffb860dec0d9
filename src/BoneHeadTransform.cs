/*
 * Empty MonoBehaviour component with no fields or methods.
 */
using Stopwatch = System.Diagnostics.Stopwatch;
using UnityEngine;

public class BoneHeadTransform : MonoBehaviour
{
}
