using System;
using UnityEngine;

/// <summary>
/// The particle systems of an effect, each with its renderer.
/// </summary>
public class Cparticles : MonoBehaviour
{
	[Serializable]
	public struct sData
	{
		public ParticleSystem			sys;
		public ParticleSystemRenderer	renderer;
	}

	public sData[]				data;
}
