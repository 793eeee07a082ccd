using UnityEngine;

public class InnerSpawnPoint : MonoBehaviour
{
    // marca o ponto, dentro da porta (ou do incensario), onde o overlord coloca o Krat ao chegar na sala
}
