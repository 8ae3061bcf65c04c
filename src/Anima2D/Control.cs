/*
 * Keeps this object on a Bone2D's world position and rotation each LateUpdate, finding the bone
 * lazily from a serialized transform.
 */
using UnityEngine;

namespace Anima2D
{
	public class Control : MonoBehaviour
	{
		Bone2D m_CachedBone;
		[SerializeField]
		Transform m_BoneTransform;

		public Color color
		{
			get
			{ 
				if(m_CachedBone)
				{
					Color result = m_CachedBone.color;
					// Alpha is forced to 1 so a translucent bone color never fades the reported
					// color.
					result.a = 1;
					return result;
				}

				return Color.white;
			}
		}

		public Bone2D bone
		{
			get 
			{ 
				// A reassigned m_BoneTransform invalidates the cache, so the lookup below finds
				// the new bone.
				if(m_CachedBone && m_BoneTransform != m_CachedBone.transform)
				{
					m_CachedBone = null;
				}

				if(!m_CachedBone && m_BoneTransform)
				{
					m_CachedBone = m_BoneTransform.GetComponent<Bone2D>();
				}

				return m_CachedBone; 
			}
			set
			{
				m_BoneTransform = value.transform;
			}
		}

		// Use this for initialization
		void Start (){}

		// Update is called once per frame
		void LateUpdate ()
		{
			if(bone)
			{
				transform.position = bone.transform.position;
				transform.rotation = bone.transform.rotation;
			}
		}
	}
}
