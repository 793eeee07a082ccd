using UnityEngine;

// Estado da tela de controles; o cContoller so o declara (boringState).
public class cInputState : MonoBehaviour {

}
