/*
 * Maps physic materials to surface settings (grip, drag, tire marks, particles, hard or soft type)
 * through an inspector-filled array.
 */
using UnityEngine;

namespace EVP
{
	[System.Serializable]
	public class GroundMaterial
	{
		public enum SurfaceType { Hard, Soft }
		public PhysicMaterial physicMaterial;
		public TireMarksRenderer marksRenderer;
		public TireParticleEmitter particleEmitter;
		public SurfaceType surfaceType;
		public float grip = 1.0f;
		public float drag = 0.1f;
	}
	
	public class GroundMaterialManager : MonoBehaviour
	{
		// PUBLIC
		public GroundMaterial[] groundMaterials = new GroundMaterial[0];

		/// <summary>
		/// Linear search that returns the first matching entry, so later duplicates are never
		/// reached; returns null on no match or an empty array.
		/// </summary>
		public GroundMaterial GetGroundMaterial (PhysicMaterial physicMaterial)
		{
			for (int i=0, l = groundMaterials.Length; i<l; i++)
			{
				if (groundMaterials[i].physicMaterial == physicMaterial)
				{
					return groundMaterials[i];
				}
			} return null;
		}
	}
}
