using UnityEngine;

/// <summary>
/// Only stores an isUsed flag and a pipe reference.
/// </summary>
public class AlchemicNode : MonoBehaviour
{
    public bool isUsed = false;
    public AlchemicPipe alchemicPipe;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
