using UnityEngine;

public class InnerDoor : MonoBehaviour {

    // a passagem da porta: o trigger por onde o Krat atravessa (o da porta Door2).
    // A AlchemicDoor desliga este script enquanto a porta alquimica esta fechada e liga quando o reagente a abre:
    // so deixa o Krat passar enquanto ligado
    void OnEnable()
    {
        collider.enabled = true;
    }

    void OnDisable()
    {
        collider.enabled = false;
    }
}
