/*
 * Drives an alchemic door that opens when the player brings the matching reagent, along with the
 * fade between two groups of objects that goes with it. Start collects one material per listed
 * object or per direct child. If OverLord's GameManager2 already records this door's reagent as
 * used, Start opens the door at once by turning its colliders into triggers. M_Activate starts
 * OpenDoor, a timed run of sound, animation and particles that sets beReal, enables the InnerDoor
 * and reports to OverLord. Each frame, Update moves a 0–100 percentage toward 0 once the door is
 * open or toward 100 while it is closed, and scales each collected material's alpha by that value
 * or its complement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlchemicDoor : MonoBehaviour {

    /// variavel que mostra todos os objetos a serem "transformados em reais"
    public List<GameObject> realObjectsList;
    public List<GameObject> illusionObjectsList;
    //aux
    private List<IllusionObject.EnchantedObject> enchantedObjectsReal;
    /// <summary>
    /// Filled once in Start; Update walks both lists every frame.
    /// </summary>
    private List<IllusionObject.EnchantedObject> enchantedObjectsIllusion;
    private bool fullReal;
    private bool fullIllusion;
    /// <summary>
    /// Percentage from 0 to 100; it starts at 0, so a closed door's real group fades in over its
    /// first frames.
    /// </summary>
    private float currentRealAlpha;
    private float currentIllusionAlpha;
    /// <summary>
    /// Scales both fade rates in Update.
    /// </summary>
    public float speed = 100;

    public PackedSprite chalkDoor;
    public ParticleEmitter boom;
    public ParticleEmitter debris;
    public ParticleEmitter fade;

    /// <summary>
    /// OpenDoor reads this as five waits, so it needs at least five entries.
    /// </summary>
    public List<float> intervals;		// timer para destruir a porta 
    // se eu deveria ser real
    public bool beReal;
    public GameObject DoorVanila;
    private GameManager2 OverlordReference;
    /// <summary>
    /// Only Alchemic1 and Alchemic3 have a saved open flag in GameManager2; Start treats any other
    /// reagent as already open, and its fade follows only beReal.
    /// </summary>
    public MiniObjectHolder.MiniObject reagent = MiniObjectHolder.MiniObject.Alchemic1;

    //VARS e tals, função para começar a virar real e etc
    public List<Collider> collidersToDestroy;

    /// <summary>
    /// Paired by index with the message list, which must be at least as long.
    /// </summary>
    public List<GameObject> listOfObjectsToSendMessageWhenOpened;
    public List<string> listOfMessagesToSendMessageWhenOpened;

    // Use this for initialization
    void Start()
    {
        OverlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
        //popula as listas, não podem existir nulls nas listas (muito cuidado para não ter objetos vazios ou coisa parecida)
        enchantedObjectsReal = new List<IllusionObject.EnchantedObject>();
        enchantedObjectsIllusion = new List<IllusionObject.EnchantedObject>();

        searchAndPopulateList(realObjectsList, enchantedObjectsReal);
        searchAndPopulateList(illusionObjectsList, enchantedObjectsIllusion);

        // The door is still closed in the save, so the InnerDoor stays off until OpenDoor enables
        // it.
        if(OverlordReference.alchemicDoorOpen == false && reagent == MiniObjectHolder.MiniObject.Alchemic1)
        {
        DoorVanila.GetComponentInChildren<InnerDoor>().enabled = false;
        }
        else if(OverlordReference.alchemicGlassWallOpen == false && reagent == MiniObjectHolder.MiniObject.Alchemic3)
        {
            DoorVanila.GetComponentInChildren<InnerDoor>().enabled = false;
        }
        else
        {
           // Untagging keeps KratAttackArea from counting this as an AlchemicDoor target, so an
           // opened door can't be struck again.
           DestroyColliders();
           this.tag = "Untagged"; 
        }
    }

    void Update()
    {
        //gerencia o status dos alphas
        //checa se deve ficar real
        if ((beReal) || (OverlordReference.alchemicDoorOpen == true  && reagent == MiniObjectHolder.MiniObject.Alchemic1) || (OverlordReference.alchemicGlassWallOpen == true && reagent == MiniObjectHolder.MiniObject.Alchemic3))
        {
            if (currentRealAlpha > 0)
            {
                // With speed 100 this drops 35 per second, so a full fade takes about 2.9 s; the
                // rise in the closed branch is 300 per second, about a third of a second.
                currentRealAlpha -= Time.deltaTime * 0.35f * speed;
            }
            else
            {
                // Clamps an overshoot on the next frame, so the exact checks against 100 below can
                // succeed.
                currentRealAlpha = 0;
            }
        }
        else
        {
            if (currentRealAlpha < 100)
            {
                currentRealAlpha += Time.deltaTime * 3.0f * speed;
            }
            else
            {
                currentRealAlpha = 100;
            }
        }

        //calcula o alpha da ilusão (outra lista)
        currentIllusionAlpha = 100 - currentRealAlpha;

        //para prevenir 
        if (currentRealAlpha == 100)
        {
            fullReal = true;
        }
        else
        {
            fullReal = false;
        }
        if (currentIllusionAlpha == 100)
        {
            fullIllusion = true;
        }
        else
        {
            fullIllusion = false;
        }

        // TextManager.illusion stays true until the illusion group is fully shown, that is, until
        // the real percentage reaches exactly 0.
        if (fullIllusion == true)
        {
            if (this.GetComponent<TextManager>() != null)
            {
                this.GetComponent<TextManager>().illusion = false;
            }
        }
        else
        {
            if (this.GetComponent<TextManager>() != null)
            {
                this.GetComponent<TextManager>().illusion = true;
            }
        }
        //mexe na cor dos objetos
        foreach (IllusionObject.EnchantedObject o in enchantedObjectsReal)
        {
            foreach (IllusionObject.EnchantedObject.EnchantedMaterial m in o.enchantedMaterialList)
            {
                // Example: startAlpha 0.8 at 25 percent gives 0.2.
                m.setAlpha((m.startAlpha * currentRealAlpha) / 100);
            }
        }

        foreach (IllusionObject.EnchantedObject o in enchantedObjectsIllusion)
        {
            foreach (IllusionObject.EnchantedObject.EnchantedMaterial m in o.enchantedMaterialList)
            {
                m.setAlpha((m.startAlpha * currentIllusionAlpha) / 100);
            }
        }

    }

    void M_Activate(MiniObjectHolder.MiniObject miniObj)
    {
        if (miniObj == reagent)
        {
            // Takes the held reagent from the player before the opening sequence starts.
            GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>().objectHolding =  MiniObjectHolder.MiniObject.empty;
            StartCoroutine(OpenDoor());
            // These messages go out at once, not when OpenDoor finishes.
            SpreadTheWord();
            StartCoroutine(MakeSound());
        }
    }

    IEnumerator MakeSound()
    {
        // Turns the door's EmittedSound on for 0.3 s as a short pulse.
        DoorVanila.GetComponentInChildren<EmittedSound>().isActive = true;
        yield return new WaitForSeconds(0.3f);
        DoorVanila.GetComponentInChildren<EmittedSound>().isActive = false;
    }


    void SpreadTheWord()
    {
        for (int i = 0; i < listOfObjectsToSendMessageWhenOpened.Count; i++)
        {
            listOfObjectsToSendMessageWhenOpened[i].SendMessage(listOfMessagesToSendMessageWhenOpened[i]);
        }
    }

    //function to search and populate the list
    void searchAndPopulateList(List<GameObject> searchList, List<IllusionObject.EnchantedObject> populateList)
    {
        IllusionObject.EnchantedObject tempEnchObj;
        //para cada object da lista de busca
        foreach (GameObject go in searchList)
        {
            // cria um novo enchantedObject
            tempEnchObj = new IllusionObject.EnchantedObject();
            //verifica se tem materias. Caso tenha, o adiciona o enchanted obj e depois ao pai. Caso não, procura na lista de filhos
            addMaterial(go, tempEnchObj);
            //tá fodido, mas relaxa que é assim mesmo... só verifica se tem materiais no objeto, caso não tenha, verifica os filhos
            if (tempEnchObj.enchantedMaterialList.Count != 0)
            {
                populateList.Add(tempEnchObj);
            }
            else
            {
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    tempEnchObj = new IllusionObject.EnchantedObject();
                    addMaterial(go.transform.GetChild(i).gameObject, tempEnchObj);
                    if (tempEnchObj.enchantedMaterialList.Count != 0)
                    {
                        populateList.Add(tempEnchObj);
                    }
                }
            }
        }
    }

    void addMaterial(GameObject obj, IllusionObject.EnchantedObject tempEnchObj)
    {
        if (obj.renderer != null)
        {
            // Renderer.material gives this renderer its own material instance, so the alpha
            // changes don't reach other objects that share the asset.
            tempEnchObj.enchantedMaterialList.Add(new IllusionObject.EnchantedObject.EnchantedMaterial(obj.renderer.material));
        }
    }

    public IEnumerator OpenDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        chalkDoor.PlayAnim(0);
        // Example with every interval at 1: boom at 1 s; fade at 2 s; debris, beReal and passable
        // colliders at 3 s; fade stops at 4 s; InnerDoor on and OverLord told at 5 s.
        yield return new WaitForSeconds(intervals[0]);
        boom.emit = true;
        yield return new WaitForSeconds(intervals[1]);
        fade.emit = true;
        yield return new WaitForSeconds(intervals[2]);
        debris.emit = true;
        beReal = true;
        DestroyColliders();
        yield return new WaitForSeconds(intervals[3]);
        fade.emit = false;
        yield return new WaitForSeconds(intervals[4]);
        DoorVanila.GetComponentInChildren<InnerDoor>().enabled = true;

        //send message to overlord
        GameObject.Find("OverLord").SendMessage("M_OpenAlchemicDoor", reagent);
    }

    public void DestroyColliders()
    {
        foreach (Collider c in collidersToDestroy)
        {
            // The colliders stay in place but become triggers, so they no longer block. Their
            // MeshRenderer, which each must have, is hidden.
            c.isTrigger = true;
            c.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
