/*
 * Randomizes a character's look when it starts and sets its Animator flags. The body texture is
 * always picked at random. Unless dontRandomize is set, the coat texture and the cap and coat
 * toggles are rolled too. Pressing D turns the Animator off.
 */
using UnityEngine;

public class RandomizeCharacter : MonoBehaviour 
{
	public Texture[] _textures;
	public Texture[] _coatTextures;

	public bool cap1;
	public bool cap2;
	public bool coat;
	public bool dontRandomize;
	public bool nogun;

	public SkinnedMeshRenderer _mat;
	public MeshRenderer _coat;

	public GameObject cap1Obj;
	public GameObject coatObj;
	public GameObject cap2Obj;

	// Use this for initialization
	void Start () 
	{
		// _textures must hold at least one entry, because index 0 is still read when the array is
		// empty.
		_mat.material.mainTexture = _textures[Random.Range(0,_textures.Length)];
		if(dontRandomize == false)
		{
			// The integer Random.Range leaves out its maximum, so only coat textures 0 and 1 are
			// ever picked, whatever the array length.
			if(coat)
				_coat.material.mainTexture = _coatTextures[Random.Range(0,2)];

			// rand is 1 to 9. A roll of 5 or more turns cap1 on (5 of 9 rolls), and 7 or more also
			// turns coat on (3 of 9). Lower rolls keep the inspector values.
			int rand = Random.Range(1,10);

			if(rand > 4)
				cap1 = true;

			if(rand > 6)
				coat = true;
		}
		// Only cap1Obj is checked for null, so cap2Obj and coatObj must be assigned whenever
		// cap1Obj is.
		if(cap1Obj != null)
		{
			cap1Obj.SetActive(cap1);
			cap2Obj.SetActive(false);
			coatObj.SetActive(coat);
		}

		if(nogun)
		{
			GetComponent<Animator>().SetBool("NoGun",true);
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.D))
		{
			GetComponent<Animator>().enabled = false;
		}
	}

	/// <summary>
	/// Sets IdleNumber to a value from 0 to 9, since the maximum of 10 is left out.
	/// </summary>
	void SetIdleNumber()
	{
		GetComponent<Animator>().SetInteger("IdleNumber",Random.Range(0,10));
	}
}
