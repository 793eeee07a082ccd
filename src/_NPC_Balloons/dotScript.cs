using UnityEngine;
using System.Collections;

// O ponto animado do balao de fala ("talking dot"). Os baloes (NPCBalloonSpriteTalk, KratBalloonSpriteTalk,
// KratBalloonSpriteThought) o acham entre os filhos e ligam/desligam o renderer dele em ShowDot/HideDot;
// a animacao e a do proprio sprite do ponto.
public class dotScript : MonoBehaviour {

}
