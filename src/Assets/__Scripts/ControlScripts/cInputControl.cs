using UnityEngine;

// Uma tecla da tela de controles (cContoller): o objeto "cInput1/2/3" com o BoxCollider clicavel.
// O cContoller desliga o collider do controle clicado e liga cInput.getKeyButton; a proxima tecla
// apertada vira a tecla principal da acao inputKeyName.
public class cInputControl : MonoBehaviour {

    public string inputKeyName;
    public bool newInput;

    private bool waitingForKey;
    private bool keyChangingDone;

    void Update () {
        if (waitingForKey)
        {
            foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key) && (key < KeyCode.Mouse0 || key > KeyCode.Mouse6))
                {
                    cInput.ChangeKey(inputKeyName, key.ToString(), cInput.GetText(inputKeyName, 2));
                    waitingForKey = false;
                    keyChangingDone = true;
                    break;
                }
            }
        }
        else if (cInput.getKeyButton && !collider.enabled)
        {
            cInput.getKeyButton = false;
            waitingForKey = true;
        }
    }

    public bool IsKeyChangingDone()
    {
        if (keyChangingDone)
        {
            keyChangingDone = false;
            return true;
        }
        return false;
    }
}
