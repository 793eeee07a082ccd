/*
 * Saves the sound puzzle's progress in two rooms through InvestigationManager's a2r15GambitInfos
 * flags, one flag per solution. Scene A2_R9b uses flags 0 to 3 and any other scene uses flags 4 to
 * 7. Start restores a previously solved pattern onto the puzzle, and Update writes the puzzle's
 * isDone flags back every frame. Once the same solution has been solved in both rooms, the two
 * flaggers get M_Activate.
 */
using UnityEngine;

public class PuzzleSomController : MonoBehaviour {
	
	public PuzzleSom puzzleSomReference;
	public GameObject a2r15Flagger;
	public GameObject genericFlagger;
	
	private InvestigationManager invManReference;
	private bool changedR15=false;
	
	void Awake () {
		invManReference = GameObject.Find("INVESTIGATION MANAGER").
			GetComponent<InvestigationManager>();
	}
	
	void Start () {
	
		// Only the first set flag in order is restored; for example, with flags 1 and 2 both set
		// the puzzle gets solution2. This runs in Start, after PuzzleSom's Awake has shown
		// initStates, and it leaves the puzzle's sound counter unchanged.
		if(Application.loadedLevelName == "A2_R9b"){
			if(invManReference.a2r15GambitInfos[0].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution1[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution1[i]);
				}
			}else if(invManReference.a2r15GambitInfos[1].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution2[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution2[i]);
				}
			}else if(invManReference.a2r15GambitInfos[2].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution3[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution3[i]);
				}
			}else if(invManReference.a2r15GambitInfos[3].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution4[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution4[i]);
				}
			}
			// Recomputes the isDone flags from the restored lights and sends that solution's
			// messages again. If no flag was set, the puzzle keeps its starting state.
			puzzleSomReference.CheckSolution();
		}else{
			if(invManReference.a2r15GambitInfos[4].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution1[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution1[i]);
				}
			}else if(invManReference.a2r15GambitInfos[5].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution2[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution2[i]);
				}
			}else if(invManReference.a2r15GambitInfos[6].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution3[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution3[i]);
				}
			}else if(invManReference.a2r15GambitInfos[7].flagState){
				for(int i=0; i<puzzleSomReference.initStates.Count;
						i++ ){
					
					puzzleSomReference.initStates[i] =
						puzzleSomReference.solution4[i];
					puzzleSomReference.luzes[i].SetActive(
						puzzleSomReference.solution4[i]);
				}
			}
			puzzleSomReference.CheckSolution();
		}	
	}
	
	void Update () {
		if(Application.loadedLevelName == "A2_R9b"){
			// The saved flags are overwritten every frame, so undoing a solution in this room
			// clears its saved flag as well.
			invManReference.a2r15GambitInfos[0].flagState = puzzleSomReference.isDone1;
			invManReference.a2r15GambitInfos[1].flagState = puzzleSomReference.isDone2;
			invManReference.a2r15GambitInfos[2].flagState = puzzleSomReference.isDone3;
			invManReference.a2r15GambitInfos[3].flagState = puzzleSomReference.isDone4;
		}else{
			invManReference.a2r15GambitInfos[4].flagState = puzzleSomReference.isDone1;
			invManReference.a2r15GambitInfos[5].flagState = puzzleSomReference.isDone2;
			invManReference.a2r15GambitInfos[6].flagState = puzzleSomReference.isDone3;
			invManReference.a2r15GambitInfos[7].flagState = puzzleSomReference.isDone4;
		}
		
		if(!changedR15){
			// Flag i is solution i+1 in A2_R9b and flag i+4 is the same solution in the other
			// room; for example, flags 1 and 5 both set means solution2 was solved in both rooms.
			// changedR15 stops later frames from sending again.
			for(int i=0; i != 4; i++){
				if(invManReference.a2r15GambitInfos[i].flagState){
					if(invManReference.a2r15GambitInfos[i+4].flagState){
						a2r15Flagger.SendMessage("M_Activate");
						genericFlagger.SendMessage("M_Activate");
						changedR15 =true;
					}
				}
			}
		}
	}
}
