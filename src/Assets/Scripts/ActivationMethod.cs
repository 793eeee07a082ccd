// Como um TextManager e ativado. Attack: pela area de acao do Krat (KratAttackArea) com o Investigate.
public enum ActivationMethod {
	Attack
}
