using UnityEngine;

public class GuardNameDebug : MonoBehaviour
{
    // nome que o overlord deu ao guarda; o prefab e instanciado e posto como filho do guarda
    public string nameToDisplay;

    // a posicao do prefab e a sua altura em cima do guarda
    private Vector3 offset;

    void Awake()
    {
        offset = transform.position;
    }

    void Start()
    {
        transform.position = transform.parent.position + offset;
        GetComponentInChildren<TextMesh>().text = nameToDisplay;
    }
}
