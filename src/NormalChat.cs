/*
 * Declares an empty UIBase subclass that adds no members of its own.
 */
using UnityEngine;

public class NormalChat : UIBase
{
}
