/*
 * Applies one of several inspector-defined presets to the legacy particle emitter on this object
 * every frame. The preset is states[currentState], so other scripts change the balloon's look just
 * by setting currentState. A preset sets emission, energy, size, random velocity and the
 * transform's scale. It also picks a color sequence by name from colorList, which goes to both
 * this object's ParticleAnimator and pivotReference.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmitterStateChanger : MonoBehaviour {


	[System.Serializable]
	public class dados{
		public bool _Emit;
		public float _minSize;
		public float _maxSize;
		public float _minEnergy;
		public float _maxEnergy;
		public float _minEmission;
		public float _maxEmission;
		public Vector3 rndVelocity;

		public Vector3 localScale;

		public string colorName;

	}

	[System.Serializable]
	public class ColorElement{
		public string name;
		public Color[] color;
	}


	public ParticleAnimator pivotReference;
	public List<ColorElement> colorList;
	/// <summary>
	/// Indexed by currentState. For index 0 only the _Emit flag is applied, and every other field
	/// of that entry is ignored.
	/// </summary>
	public dados[] states;
	public int currentState=0;

	private ParticleEmitter particleEmiter;
	private ParticleAnimator particleAnimator;


	// Use this for initialization
	void Start () {
		particleEmiter = GetComponent<ParticleEmitter>();
		particleAnimator = GetComponent<ParticleAnimator>();
	}
	
	// Update is called once per frame
	void Update () {

		setPEMConfiguration(currentState);

	}

	void setPEMConfiguration(int id){
		dados current = states[id];
		particleEmiter.emit = current._Emit;
		if(currentState!=0){
			particleEmiter.maxEmission=current._maxEmission;
			particleEmiter.maxEnergy = current._maxEnergy;
			particleEmiter.maxSize = current._maxSize;
			particleEmiter.minEmission = current._minEmission;
			particleEmiter.minEnergy = current._minEnergy;
			particleEmiter.minSize = current._minSize;
			particleEmiter.rndVelocity = current.rndVelocity;
			transform.localScale = current.localScale;

			Color[] currentColor = getColor(current.colorName);

			particleAnimator.colorAnimation = currentColor;
			pivotReference.colorAnimation = currentColor;
		}
	}

	Color[] getColor(string name){
		foreach(ColorElement c in colorList){
			if(c.name==name){
				return c.color;
			}
		}
		// If no entry has that name the result is null, and that null is then assigned as the
		// color animation.
		return null;
	}
}
