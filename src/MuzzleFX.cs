/*
 * Makes a muzzle flash flicker by giving it a random scale and a random spin about its local z
 * axis every frame.
 */
using System;
using UnityEngine;

public class MuzzleFX : MonoBehaviour
{
	private Vector3 m_BaseScale = Vector3.one;

	private void Start()
	{
		this.m_BaseScale = base.transform.localScale;
	}

	private void Update()
	{
		// Scale is 0.5x to 1.5x the Start scale, so it never compounds.
		base.transform.localScale = this.m_BaseScale * UnityEngine.Random.Range(0.5f, 1.5f);
		Quaternion localRotation = base.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.z = UnityEngine.Random.Range(0f, 360f);
		localRotation.eulerAngles = eulerAngles;
		base.transform.localRotation = localRotation;
	}
}
