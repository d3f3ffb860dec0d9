using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One animation tag of an AnimationSet: the clip, how it plays, and which body half it drives.
/// </summary>
public class AnimData
{
	public string name;
	public AnimationClip animClip;
	public int layer;
	public WrapMode wrapMode;
	public float fadeLength;
	public bool upper;
	public bool lower;
}

/// <summary>
/// Names the atlas (and optionally the sprite) a UISprite of a bundled prefab gets once the atlas
/// bundle is loaded (Util.CoApplyAtlas).
/// </summary>
public class AtlasSet : MonoBehaviour
{
	public string m_AtlasName;
	public string m_SpriteName;
}

/// <summary>
/// Light settings baked with a map; applied when the level is loaded.
/// </summary>
public class MapSettings : MonoBehaviour
{
	public UnityEngine.Rendering.AmbientMode m_AmbientMode;
	public Color m_AmbientSkyColor;
	public Color m_AmbientEquatorColor;
	public Color m_AmbientGroundColor;
	public float m_ReflectIntensityMultiplier = 1.0f;
	public int m_ReflectBounce = 1;
	public Texture2D[] m_Lightmaps;
}

/// <summary>
/// Material variants of a model (team colours, skins); Set puts the one with the given name on
/// every renderer under the object. An unknown name changes nothing.
/// </summary>
public class MaterialSet : MonoBehaviour
{
	public Material[] m_Materials;

	public void Set(string InMaterialName)
	{
		if (null == m_Materials || string.IsNullOrEmpty(InMaterialName))
			return;

		Material mat = Array.Find(m_Materials, m => null != m && m.name == InMaterialName);
		if (null == mat)
			return;

		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.material = mat;
		}
	}
}

/// <summary>
/// A named sound clip of a SoundSet.
/// </summary>
[Serializable]
public class SoundData
{
	public string name;
	public AudioClip clip;
}

/// <summary>
/// Sound clips attached to a prefab, looked up by index or name. Release drops them once the
/// owner has copied the clips into its own table.
/// </summary>
public class SoundSet : MonoBehaviour
{
	public SoundData[] m_SoundDatas;

	public int GetLength()
	{
		return (null == m_SoundDatas) ? 0 : m_SoundDatas.Length;
	}

	public SoundData Get(int InIndex)
	{
		if (0 > InIndex || GetLength() <= InIndex)
			return null;
		return m_SoundDatas[InIndex];
	}

	public SoundData Get(string InTag)
	{
		if (null == m_SoundDatas || string.IsNullOrEmpty(InTag))
			return null;
		return Array.Find(m_SoundDatas, s => null != s && s.name == InTag);
	}

	public void Release()
	{
		m_SoundDatas = null;
	}
}

/// <summary>
/// One pooled audio source; m_LifeTime is the time left before it counts as free.
/// </summary>
public class Speaker
{
	public AudioSource m_AudioSource;
	public float m_LifeTime;
}

/// <summary>
/// Payload of EEventType.EQUIP_CHANGE: the slot and the item codes before and after.
/// </summary>
public struct sEQUIP_CHANGE
{
	public ShareType.E_EQUIP_TYPE Slot;
	public int BeforeItemCode;
	public int CurItemCode;
}

/// <summary>
/// A Facebook friend as read from the Graph answer.
/// </summary>
public class FBFriend
{
	public string ID;
	public string Name;
	public string Url;
	public bool IsSilhouette;
}

/// <summary>
/// A Facebook friend who plays the game; UserNo is -1 until the server matches it.
/// </summary>
public class FBGameFriend : FBFriend
{
	public int UserNo;
}

/// <summary>
/// Colours a log text with Unity console rich text, e.g. "abc".Tint().Red. defaultFrame is the
/// format of one line ({0} colour, {1} text); a text of several lines is coloured line by line
/// and joined again with IntervalFrame.
/// </summary>
public class TintColor
{
	private readonly string m_Target;
	private readonly string m_DefaultFrame;
	private readonly string m_IntervalFrame;

	public TintColor(string target, string defaultFrame = "<color={0}>{1}</color>", string IntervalFrame = "\n")
	{
		m_Target = target ?? string.Empty;
		m_DefaultFrame = defaultFrame;
		m_IntervalFrame = IntervalFrame;
	}

	public string Red { get { return Paint("red"); } }
	public string Green { get { return Paint("green"); } }
	public string Cyan { get { return Paint("cyan"); } }
	public string Orange { get { return Paint("orange"); } }

	private string Paint(string InColor)
	{
		List<string> lines = new List<string>();
		foreach (string line in m_Target.Split('\n'))
		{
			lines.Add(string.Format(m_DefaultFrame, InColor, line));
		}
		return string.Join(m_IntervalFrame, lines);
	}
}

/// <summary>
/// CRC-32 (IEEE, as zip uses) of a file, as the patch list holds it: ComputeHash gives the four
/// bytes most significant first, so printing them as hex gives the usual "cbf43926" form.
/// </summary>
public class Crc32
{
	public byte[] ComputeHash(Stream InStream)
	{
		System.IO.Hashing.Crc32 crc = new System.IO.Hashing.Crc32();
		crc.Append(InStream);
		byte[] hash = new byte[4];
		System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(hash, crc.GetCurrentHashAsUInt32());
		return hash;
	}
}
