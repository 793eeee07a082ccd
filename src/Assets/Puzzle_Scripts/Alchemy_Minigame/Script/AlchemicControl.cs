/*
 * Runs the alchemy puzzle each frame: it reads cInput and moves a cursor either over box slots,
 * using AlchemicBox searches, or over the nodes of AlchemicGrid, holding at most one pipe in
 * alchemicPipe. The isBrowsingBox/isBrowsingGrid flags, both cursor indices and the isUsed flags
 * of both node lists are shared state. A pipe taken from the box leaves its box slot unused until
 * the pipe is sent home, so box and grid stay consistent. The class also fades the lab table and
 * product graphics, slides a thought balloon, and sets tank graphics from InvestigationManager
 * flags. Leaving puzzle mode triggers ResetPuzzle once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlchemicControl : MonoBehaviour {

	/// <summary>
	/// Update checks this before isBrowsingGrid, so if both were true only box input would run.
	/// </summary>
	public bool isBrowsingBox = true;
	public AlchemicBox alchemicBox;
	public AlchemicGrid alchemicGrid;

	public Light highLight; //Luz de seleccion
	/// <summary>
	/// Non-null while a pipe is held; this raises the light intensity, makes the pipe follow the
	/// cursor and switches box navigation to empty slots.
	/// </summary>
	public AlchemicPipe alchemicPipe; //Pipe que el player mueve

	public bool isBrowsingGrid;
	/// <summary>
	/// Index into alchemicBox.nodeList.
	/// </summary>
	public int browseBoxPosition; //Se mantiene la posicion actual donde se navega en la caja
	/// <summary>
	/// Index into alchemicGrid.nodeList; FindNextEmptyNode returns -1 when every grid node is used.
	/// </summary>
	public int browseGridPosition; //Se mantiene la posicion actual donde se navega en la cuadricula

	public AudioClip grabPieceSound;
	public AudioClip placePieceSound;
	public AudioClip cancelNavSound;
	public AudioClip selectSound;
	public AudioClip solution1Sound;
	public AudioClip solution2Sound;
	public AudioClip solution3Sound;
	public AudioClip objectDrop;//P3
	public float minPitchGrab;
	public float maxPitchGrab;
	public float minPitchPlace;
	public float maxPitchPlace;
	public float grabVolume=1f;
	public float placeVolume=1f;
	public float cancelNavVolume=1f;
	public float solutionVolume=1f;
	public float selectVolume=1f;
	public bool firstTime = true;
	/// <summary>
	/// Box slot that cannot be picked up and is drawn with materials 4/5.
	/// UpdateInvestigationManagerInfo sets it to 99 when alchemicFlags[1].hasFilter is true.
	/// </summary>
	public int blockedTablePosition =17;
	public AudioSource audioSource;

	
	//Altered from Alchemic Puzzle
	public GameObject thoughtBalloon;//Used to Place the Thought Balloon Graphic
	public GUIText thoughtText;//Used to display thought
	public float FinalThoughtBoxPosition;
	/// <summary>
	/// Start reads the balloon's starting local z; Update eases z toward FinalThoughtBoxPosition or
	/// back to this value depending on isMoving.
	/// </summary>
	public float StartThoughtBoxPosition;//positions of parent object
	public float balloonSpeed;
	public float waitBeforeText;
	public float waitToHideText;
	/// <summary>
	/// True slides the balloon out; it also stops the blocked slot from sending its message again.
	/// </summary>
	public bool isMoving;


	//Gui update for alchemical tanks
	public GameObject tank4Open;
	public GameObject tank4Closed;
	public GameObject tank5Open;
	public GameObject tank5Closed;
	public bool isTank4Blocked;
	public bool isTank5Blocked;

	//Fade in/out lab table graphics
	public GameObject alchPotOff;
	public GameObject alchPotOn;
	/// <summary>
	/// While true, Update runs CrossFadePot every frame.
	/// </summary>
	public bool doCrossFade;
	
	//Fade in product;
	public MeshRenderer alchResult;
	/// <summary>
	/// While true, Update runs FadeInProduct every frame.
	/// </summary>
	public bool showProduct;

	public bool fadeOutAudio;
	/// <summary>
	/// While its isActive is true, puzzle input is ignored.
	/// </summary>
	private MenuInGame menuInGameReference;





	// Use this for initialization
	void Start () {

		// Looked up by name, so a GameObject named MenuInGame with a MenuInGame component must
		// exist.
		menuInGameReference = GameObject.Find ("MenuInGame").GetComponent<MenuInGame> ();

		// Both pot objects are enabled, with "on" fully transparent and "off" opaque, ready for
		// CrossFadePot.
		CrossFadeInit();
		// The product starts invisible; InitAlchResult then makes it opaque if the holder already
		// holds an object.
		alchResult.material.color = new Color(alchResult.material.color.r, alchResult.material.color.g, alchResult.material.color.b, 0);
		InitAlchResult();

		// Captured before any Update moves the balloon, so the balloon can return here.
		StartThoughtBoxPosition = thoughtBalloon.transform.localPosition.z;
		thoughtText.text = string.Empty;
		UpdateInvestigationManagerInfo();



		// Slot 17 gets its lowlight material; LowlightBoxPipe picks the blocked variant when 17
		// equals blockedTablePosition.
		if (alchemicGrid.alchemicResult != MiniObjectHolder.MiniObject.Alchemic3)
			LowlightBoxPipe (17);

		//Turn off blockage graphics;
		RefreshTankGraphic(4 , false);
		RefreshTankGraphic(5 , false);

	}


	// Update is called once per frame
	void Update () {

		//CrossFade of graphics
		if (doCrossFade)CrossFadePot();
		
		//Fade in product
		if(showProduct) FadeInProduct();

		if (fadeOutAudio)FadeOutAudio();

		// Lerp by deltaTime*speed eases the balloon in: with speed 5 at 60 fps it covers about 8%
		// of the remaining distance per frame, approaching but not landing exactly.
		if (isMoving) {
		
						thoughtBalloon.transform.localPosition = new Vector3 (thoughtBalloon.transform.localPosition.x, thoughtBalloon.transform.localPosition.y, Mathf.Lerp (thoughtBalloon.transform.localPosition.z, FinalThoughtBoxPosition, Time.deltaTime * balloonSpeed)); 
				} else {
						thoughtBalloon.transform.localPosition = new Vector3 (thoughtBalloon.transform.localPosition.x, thoughtBalloon.transform.localPosition.y, Mathf.Lerp (thoughtBalloon.transform.localPosition.z, StartThoughtBoxPosition, Time.deltaTime * balloonSpeed)); 
				}
				



				if(alchemicGrid.isInPuzzleMode){
			// Re-armed every frame in puzzle mode so the next exit resets the puzzle.
			firstTime = true;
					if ( (alchemicPipe != null) ) { //dependiendo si el player esta moviendo un pipe o no
							highLight.intensity = 3;
					} else {
							highLight.intensity = 1f;
					}

					// cantEscape is true while ShowText runs, freezing input.
					if (alchemicGrid.cantEscape == false && !menuInGameReference.isActive) {//Input stuff
				
							if (isBrowsingBox) {//Si tiene la seleccion en la caja...
				
									if (alchemicPipe != null) {
											// The held pipe is placed on the cursor slot every
											// frame.
											SelectBoxPipe (alchemicPipe, browseBoxPosition);
									}
				
									// The light hovers 0.1 above the current box node.
									highLight.transform.position = new Vector3 (alchemicBox.nodeList [browseBoxPosition].transform.position.x, alchemicBox.nodeList [browseBoxPosition].transform.position.y + .1f, alchemicBox.nodeList [browseBoxPosition].transform.position.z);

				
									if (cInput.GetButtonDown("Right")) { //SE MUEVE HACIA LA DERECHA EN LA CAJA
											PlaySelectSound();
											LowlightBoxPipe(browseBoxPosition);
											if(alchemicPipe == null){
										
												// Without a pipe the cursor steps between occupied
												// slots; with one it steps between empty slots,
												// which include the held pipe's own slot.
												browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition);
											}else{
												browseBoxPosition = alchemicBox.FindNextNodeListInvalidPosition(browseBoxPosition);
											}
											HighlightBoxPipe(browseBoxPosition);
									} else if (cInput.GetButtonDown("Left")) { // SE MUEVE HACIA LA IZQUIERDA EN LA CAJA
											PlaySelectSound();
											LowlightBoxPipe(browseBoxPosition);
											if(alchemicPipe == null){
												
												browseBoxPosition = alchemicBox.FindPreviousNodeListValidPosition(browseBoxPosition);
											}else{
												browseBoxPosition = alchemicBox.FindPreviousNodeListInvalidPosition(browseBoxPosition);
											}
											HighlightBoxPipe(browseBoxPosition);
									} else if (cInput.GetButtonDown("Up")) { // SE MUEVE HACIA ARRIBA EN LA CAJA
											PlaySelectSound();
											LowlightBoxPipe(browseBoxPosition);
											if(alchemicPipe == null){
												//Separa la caja en 2 filas
												//Dependiendo de la posicion de la caja,decide si ir a la fila 1 o fila 2 y asegurar que la posicion sea valida
												if (browseBoxPosition < alchemicBox.pipeList.Count / alchemicBox.numberOfRows) {
													// With 10 pipes and 2 rows (half 5): from 2,
													// 2+10-5-1=6, and the search, which starts after its
													// argument, returns 7; the -1 cancels that first
													// step.
													browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition + alchemicBox.pipeList.Count - alchemicBox.pipeList.Count / alchemicBox.numberOfRows - 1);
												} else {
													// From 7: 7-5-1=1, and the search returns 2. From 5
													// the argument is -1, which is clamped to 0 without
													// checking use.
													browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition - alchemicBox.pipeList.Count / alchemicBox.numberOfRows - 1);
												}
												// Catches a clamped result that landed on an empty
												// slot.
												if(alchemicBox.nodeList[browseBoxPosition].isUsed == false){
													browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition);
												}
												
											}else{
												// With a pipe held, Up and Down both step back to
												// the previous empty slot.
												browseBoxPosition = alchemicBox.FindPreviousNodeListInvalidPosition(browseBoxPosition);
											}
											HighlightBoxPipe(browseBoxPosition);
									} else if (cInput.GetButtonDown("Down")) { //SE MUEVE HACIA ABAJO EN LA CAJA	
											PlaySelectSound ();
											LowlightBoxPipe (browseBoxPosition);
												if(alchemicPipe == null){

													if (browseBoxPosition >= alchemicBox.pipeList.Count - alchemicBox.pipeList.Count / alchemicBox.numberOfRows) {
														// From 7 with 10 pipes: 7+5-10-1=1, which gives 2.
														// From 5 the argument is -1, which is clamped to 0,
														// hence the use check below.
														browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition + alchemicBox.pipeList.Count / alchemicBox.numberOfRows - alchemicBox.pipeList.Count - 1);
														if(alchemicBox.nodeList[browseBoxPosition].isUsed == false){
															browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition);
														}
													}else{
														// From 2: 2+5-1=6, and the search returns 7.
														browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(browseBoxPosition + alchemicBox.pipeList.Count / alchemicBox.numberOfRows - 1);
													}

												}else
													browseBoxPosition = alchemicBox.FindPreviousNodeListInvalidPosition(browseBoxPosition);
											HighlightBoxPipe(browseBoxPosition);
									} else if (cInput.GetKeyDown("Action")) {//SI TOCA EL BOTON DE AGARRAR
										// SendMessage reaches every component on this GameObject
										// that defines AlchemioBrokenFilter.
										if (browseBoxPosition == blockedTablePosition && isMoving ==false){
											
											//Except Combat routine
											GetComponent<AlchemicGrid>().SendMessage("AlchemioBrokenFilter");
										}

										if(blockedTablePosition != browseBoxPosition){
											// Picking up marks the slot unused but keeps the
											// node's link to the pipe, which Stealth later uses to
											// send the pipe home.
											if (alchemicPipe == null) {
												PlayInSound();
												isBrowsingBox = false;
												isBrowsingGrid = true;
												browseGridPosition = FindNextEmptyNode();
												alchemicPipe = alchemicBox.nodeList[browseBoxPosition].alchemicPipe;
												alchemicBox.nodeList[browseBoxPosition].isUsed = false;
											}
											//Altered from Alchemic Puzzle
											if (alchemicBox.nodeList[browseBoxPosition].alchemicPipe.type == AlchemicPipe.Type.Filter2Miss) {
												isMoving = true;
											}
										}
									} else if (cInput.GetKeyDown("Stealth")){
											// Without a pipe, Stealth moves the cursor to the
											// first empty grid node.
											if(alchemicPipe == null){//SALIR CON EL BOTON DE STEALTH
												PlayCancelSound();
												LowlightBoxPipe(browseBoxPosition);
												isBrowsingBox = false;
												isBrowsingGrid = true;
												browseGridPosition = FindNextEmptyNode();
												if(alchemicGrid.nodeList[browseGridPosition].alchemicPipe != null){
													HighlightGridPipe(alchemicGrid.nodeList[browseGridPosition].alchemicPipe);
												}		
											}
									}
				
							} else if (isBrowsingGrid) { //Si tiene la seleccion en la cuadricula...
									// The light hovers over the current grid node.
									highLight.transform.position = new Vector3 (alchemicGrid.nodeList [browseGridPosition].transform.position.x, alchemicGrid.nodeList [browseGridPosition].transform.position.y + .1f, alchemicGrid.nodeList [browseGridPosition].transform.position.z);
									if (alchemicPipe != null) {
											SelectGridPipe (alchemicPipe, browseGridPosition);
											// The held pipe stays highlighted while moving;
											// lowlighting happens only on placement.
											HighlightGridPipe(alchemicPipe);
									}
				
									if ( cInput.GetButtonDown("Right")) { // SE MUEVE HACIA LA DERECHA EN LA CUADRICULA

											PlaySelectSound();
											int startPosition = browseGridPosition;
											// alchemicGrid.y is the row length. The loop visits
											// last-column indices y-1, 2y-1 and so on; at one of
											// them the cursor jumps back a row so the ++ lands on
											// its own row start. With y=4, 7 becomes 3, then 4.
											for (int k = alchemicGrid.y-1; k<alchemicGrid.nodeList.Count;k = k +alchemicGrid.y){// Calcula la posicion nueva
													if(browseGridPosition == k){
															browseGridPosition = k - alchemicGrid.y;
													}
											}
											browseGridPosition++;
										
											// Highlights only change here when empty-handed; a
											// held pipe is handled at the top of the grid branch.
											if ( alchemicPipe == null) { // si no esta moviendo un pipe, que sencilla la navegacion...
												if(alchemicGrid.nodeList[startPosition].isUsed){
														LowlightGridPipe(alchemicGrid.nodeList[startPosition].alchemicPipe);
												}
												if(alchemicGrid.nodeList[browseGridPosition].isUsed){
														HighlightGridPipe(alchemicGrid.nodeList[browseGridPosition].alchemicPipe);
												}
												
											}
									} else if (cInput.GetButtonDown("Left")) { // SE MUEVE HACIA LA IZQUIERDA EN LA CUADRICULA
									
											PlaySelectSound();
											int startPosition= browseGridPosition;
											// Visits first-column indices from Count-y downward.
											// With y=4 and 12 nodes, 4 becomes 8, then 7, the end
											// of that row.
											for (int j = alchemicGrid.nodeList.Count - alchemicGrid.y; j>=0;j = j -alchemicGrid.y){
													if(browseGridPosition == j){
															browseGridPosition = j + alchemicGrid.y;
													}
											}
											browseGridPosition--;
									
											if (alchemicPipe == null) {
												if(alchemicGrid.nodeList[startPosition].isUsed){
														LowlightGridPipe(alchemicGrid.nodeList[startPosition].alchemicPipe);
												}
												if(alchemicGrid.nodeList[browseGridPosition].isUsed){
														HighlightGridPipe(alchemicGrid.nodeList[browseGridPosition].alchemicPipe);
												}
											}
									} else if ( cInput.GetButtonDown("Up")) { // SE MUEVE HACIA ARRIBA EN LA CUADRICULA
											PlaySelectSound();
											int startPosition = browseGridPosition;
											// Wraps from the top row to the bottom: with y=4 and
											// 12 nodes, 1 becomes 9.
											if (browseGridPosition >= alchemicGrid.y)
													browseGridPosition -= alchemicGrid.y;
											else
													browseGridPosition += alchemicGrid.nodeList.Count - alchemicGrid.y;
											if (alchemicPipe == null) {
												if(alchemicGrid.nodeList[startPosition].isUsed){
														LowlightGridPipe(alchemicGrid.nodeList[startPosition].alchemicPipe);
												}
												if(alchemicGrid.nodeList[browseGridPosition].isUsed){
														HighlightGridPipe(alchemicGrid.nodeList[browseGridPosition].alchemicPipe);
												}
												
											}
									} else if ( cInput.GetButtonDown("Down")) { // SE MUEVE HACIA ABAJO EN LA CUADRICULA
											PlaySelectSound();
											int startPosition = browseGridPosition;
											// Wraps from the bottom row to the top: 9 becomes 1.
											if (browseGridPosition < alchemicGrid.nodeList.Count - alchemicGrid.y)
													browseGridPosition += alchemicGrid.y;
											else
													browseGridPosition -= alchemicGrid.nodeList.Count - alchemicGrid.y;
											if (alchemicPipe == null) {
												if(alchemicGrid.nodeList[startPosition].isUsed){
														LowlightGridPipe(alchemicGrid.nodeList[startPosition].alchemicPipe);
												}
												if(alchemicGrid.nodeList[browseGridPosition].isUsed){
														HighlightGridPipe(alchemicGrid.nodeList[browseGridPosition].alchemicPipe);
												}
												
											}
									} else if (cInput.GetKeyDown("Action")) {// SI TOCA EL BOTON PARA INSERTAR/MOVER PIPE
											// Placing is allowed only on an empty node.
											if(alchemicGrid.nodeList[browseGridPosition].isUsed == false) {// si el player tiene un pipe sostenido...
												if (alchemicPipe != null) {//poner pipe dentro del grid
														PlayOutSound();
														LowlightGridPipe(alchemicPipe);
														alchemicGrid.nodeList[browseGridPosition].isUsed = true;
														alchemicGrid.nodeList[browseGridPosition].alchemicPipe = alchemicPipe;
														alchemicPipe = null;
														// The search starts at 1 and tests 0 last, so it
														// finds any occupied box slot. If none exists the
														// cursor stays in the grid on the next empty node.
														browseBoxPosition = alchemicBox.FindNextNodeListValidPosition(0);
														if(browseBoxPosition != -1){
															isBrowsingGrid = false;
															isBrowsingBox = true;
															HighlightBoxPipe(browseBoxPosition);
														}else{
															browseGridPosition = FindNextEmptyNode();
														}
												}
											} else if(alchemicPipe == null) {
														// The pipe's box slot stays unused, so it still
														// counts as that pipe's home.
														PlayInSound();
														// traer pipe del grid a la mano
														alchemicPipe = alchemicGrid.nodeList[browseGridPosition].alchemicPipe;
														alchemicGrid.nodeList[browseGridPosition].isUsed = false;
														alchemicGrid.nodeList[browseGridPosition].alchemicPipe = null;
														
											}else {
														// Intercambio de pipe
														PlayInSound ();
														// Swapping leaves the node occupied, so its isUsed
														// flag is unchanged.
														LowlightGridPipe (alchemicPipe);
														AlchemicPipe savePipe = alchemicPipe;
														alchemicPipe = alchemicGrid.nodeList[browseGridPosition].alchemicPipe;
														alchemicGrid.nodeList[browseGridPosition].alchemicPipe = savePipe;
													}
				
									} else if (cInput.GetKeyDown("Stealth")) {//Boton de stealth...
											if (alchemicPipe != null) {//si tiene pipe en la mano, lo pone en la caja
													PlayOutSound();
													// Sends the held pipe to its home box slot and moves
													// the cursor there.
													int index = alchemicBox.SearchPipePosition(alchemicPipe);	
													alchemicPipe.transform.position = alchemicBox.nodeList[index].transform.position;							
													alchemicBox.nodeList[index].isUsed = true;
													alchemicPipe = null;
													isBrowsingGrid = false;
													isBrowsingBox = true;
													browseBoxPosition = index;
													HighlightBoxPipe (browseBoxPosition);
											} else if (alchemicGrid.nodeList [browseGridPosition].isUsed) {//si no tiene pipe y escoge un pipe del grid, lo regresa a la caja a la posicion correspondiente
													PlayOutSound();
													// Sends the grid pipe home and frees its grid node.
													int index = alchemicBox.SearchPipePosition (alchemicGrid.nodeList [browseGridPosition].alchemicPipe);
													alchemicGrid.nodeList [browseGridPosition].alchemicPipe.transform.position = alchemicBox.nodeList [index].transform.position;						
													alchemicBox.nodeList [index].isUsed = true;
													alchemicGrid.nodeList [browseGridPosition].alchemicPipe = null;
													alchemicGrid.nodeList [browseGridPosition].isUsed = false;
													isBrowsingGrid = false;
													isBrowsingBox = true;
													browseBoxPosition = index;
													HighlightBoxPipe (browseBoxPosition);
											} else {// sale del modo de grid si no hay pipe en la mano
													PlayCancelSound();
													// Returns to the first occupied box slot; if the box
													// is empty the cursor stays in the grid.
													int startPosition = alchemicBox.FindNextNodeListValidPosition (0);
													if (startPosition != -1) {
															isBrowsingGrid = false;
															isBrowsingBox = true;
															browseBoxPosition = startPosition;
															HighlightBoxPipe (browseBoxPosition);
													}
											}
									}
		
							}
				
			
					}

			} else if(firstTime){
				ResetPuzzle();
				firstTime = false;
			}
	}

	/// <summary>
	/// The pipe copies the node's position.
	/// </summary>
	void SelectGridPipe(AlchemicPipe pipe, int position){//Updteina la posicion del pipe de la mano dependiendo en qué posición del grid está
		pipe.transform.position = new Vector3(alchemicGrid.nodeList[position].transform.position.x,alchemicGrid.nodeList[position].transform.position.y, alchemicGrid.nodeList[position].transform.position.z);
	}
	void SelectBoxPipe(AlchemicPipe pipe, int position){//Updteina la posicion del pipe de la mano dependiendo en qué posición de la caja está
		pipe.transform.position = new Vector3(alchemicBox.nodeList[position].transform.position.x,alchemicGrid.nodeList[position].transform.position.y, alchemicBox.nodeList[position].transform.position.z);
	}
	
	void PlayInSound(){//suena cuando se agarra un pipe
	
		audioSource.clip = grabPieceSound;
		// A new pitch is drawn in [minPitchGrab, maxPitchGrab] on each grab.
		audioSource.pitch = UnityEngine.Random.Range(minPitchGrab,maxPitchGrab);
		audioSource.volume = grabVolume;
		// The source is shared, so a sound requested while another plays is skipped, though clip,
		// pitch and volume are still overwritten.
		if(audioSource.isPlaying == false){
		audioSource.Play();}
		
	}
	void PlayOutSound(){//suena cuando se deja un pipe en la cuadricula
	
		audioSource.clip = placePieceSound;
		audioSource.pitch =  UnityEngine.Random.Range(minPitchPlace,maxPitchPlace);
		audioSource.volume = placeVolume;
		if(audioSource.isPlaying == false){
		audioSource.Play();}

	}
	void PlayCancelSound(){//suena cuando se entra del modo de cuadricula a la caja
	
		audioSource.clip = cancelNavSound;
		audioSource.pitch = 1f;
		audioSource.volume = cancelNavVolume;
		if(audioSource.isPlaying == false){
		audioSource.Play();}
	
	}
	void PlaySelectSound(){//suena cuando el player se mueve con el menu
		// The select sound is optional; without it navigation is silent.
		if(selectSound != null){
		audioSource.clip = selectSound; 
		audioSource.pitch = 1f;
		audioSource.volume = selectVolume;
		if(audioSource.isPlaying == false){
		audioSource.Play();}
		}
	}
	
	

	/// <summary>
	/// Scans grid nodes in index order and returns the first unused one, or -1 when every node is
	/// used.
	/// </summary>
	int FindNextEmptyNode(){
		//primero checa si hay nodos vacios de izquierda a derecha que vayan a encontrarse con el browisation
		for (int i = 0; i < alchemicGrid.nodeList.Count; i++) {
						if (alchemicGrid.nodeList [i].isUsed == false) {
								return i;
						}
				}
		return -1;
	}
	/// <summary>
	/// Material 0 is the plain grid look.
	/// </summary>
	public void LowlightGridPipe(AlchemicPipe pipe){//seleccion cuando esta normal
			pipe.renderer.material = pipe.materialList[0];
	}
	/// <summary>
	/// Material 1 is the highlighted grid look.
	/// </summary>
	public void HighlightGridPipe(AlchemicPipe pipe){//Seleccion en el grid
			pipe.renderer.material = pipe.materialList[1];
	}
	/// <summary>
	/// Box slots use material 2, and the blocked slot uses material 4.
	/// </summary>
	public void LowlightBoxPipe(int position){//seleccion cuando esta normal
			if(position != blockedTablePosition){
					alchemicBox.nodeList[position].alchemicPipe.renderer.material = alchemicBox.nodeList[position].alchemicPipe.materialList[2];
					
			}else{
					alchemicBox.nodeList[position].alchemicPipe.renderer.material = alchemicBox.nodeList[position].alchemicPipe.materialList[4];
			}
	}
	/// <summary>
	/// Box slots use material 3, and the blocked slot uses material 5.
	/// </summary>
	public void HighlightBoxPipe(int position){//Seleccion en la caja
			if(position != blockedTablePosition){
					alchemicBox.nodeList[position].alchemicPipe.renderer.material = alchemicBox.nodeList[position].alchemicPipe.materialList[3];
					
			}else{
					alchemicBox.nodeList[position].alchemicPipe.renderer.material = alchemicBox.nodeList[position].alchemicPipe.materialList[5];
			}
	}


	/// <summary>
	/// Clearing alchemicPipe does not move the held pipe. Its box slot is unused, so the loop below
	/// sends it home with the others. Grid nodes are emptied, and every unused box slot is marked
	/// used, gets its pipe back and gets material 2.
	/// </summary>
	public void ResetPuzzle(){ // acomoda todos los pipes de nuevo 
			if( alchemicPipe != null){
					alchemicPipe = null;
			}
			for(int i = 0; i < alchemicGrid.nodeList.Count ; i++){
					if( alchemicGrid.nodeList[i].isUsed == true){
							alchemicGrid.nodeList[i].isUsed = false;
							alchemicGrid.nodeList[i].alchemicPipe = null;
					}
			}
			for(int j = 0 ; j < alchemicBox.nodeList.Count; j++){
					if(alchemicBox.nodeList[j].isUsed == false){
							alchemicBox.nodeList[j].isUsed = true;
							alchemicBox.nodeList[j].alchemicPipe.transform.position = alchemicBox.nodeList[j].transform.position;
							alchemicBox.nodeList[j].alchemicPipe.renderer.material = alchemicBox.nodeList[j].alchemicPipe.materialList[2];

					}
				// Slot 0 ends highlighted to match browseBoxPosition being set to 0 below.
				alchemicBox.nodeList[0].alchemicPipe.renderer.material = alchemicBox.nodeList[0].alchemicPipe.materialList[3];
			}
		
			browseBoxPosition = 0;
			isBrowsingBox = true;
			isBrowsingGrid = false;
			// The player's solution and error state are cleared so a new attempt starts fresh.
			alchemicGrid.playerSolution.ResetSolution();
			alchemicGrid.error = false;
	}
	
	



	/// <summary>
	/// Must run through StartCoroutine. It blocks input, slides the balloon out, waits
	/// waitBeforeText, shows the text, waits waitToHideText, then hides it and restores input; with
	/// 1 and 3 seconds, input is locked for about 4 seconds.
	/// </summary>
	public IEnumerator ShowText(string text){
		GetComponent<AlchemicGrid>().cantEscape = true;
		isMoving = true;
		yield return new WaitForSeconds (waitBeforeText);
		thoughtText.text = text;
		yield return new WaitForSeconds (waitToHideText);
		HideText();
		GetComponent<AlchemicGrid>().cantEscape = false;
	}
	/// <summary>
	/// Clears the text and lets Update slide the balloon back.
	/// </summary>
	public void HideText(){
		thoughtText.text = string.Empty;
		isMoving = false;
	}

	/// <summary>
	/// Uses the component's audio property rather than audioSource. Tank numbers other than 4 or 5
	/// only play the optional sound.
	/// </summary>
	public void RefreshTankGraphic(int tankNumber, bool sound){


		audio.pitch = 1f;
		audio.volume = .8f;
		if (sound)	audio.PlayOneShot (objectDrop);
		
		if(tankNumber == 4){
			
			if(isTank4Blocked){
				tank4Closed.SetActive(true);
				tank4Open.SetActive(false);
			}else{
				tank4Closed.SetActive(false);
				tank4Open.SetActive(true);
			}
		}else if ( tankNumber == 5) {
			if(isTank5Blocked){
				tank5Closed.SetActive(true);
				tank5Open.SetActive(false);
			}else{
				tank5Closed.SetActive(false);
				tank5Open.SetActive(true);
			}
		}

	}

	/// <summary>
	/// InvestigationManager is found by name. Alchemic2 reads alchemicFlags[1] and Alchemic3 reads
	/// alchemicFlags[2]. This method only clears blocks and never sets them.
	/// </summary>
	public void UpdateInvestigationManagerInfo(){
		
		InvestigationManager investigationManager = GameObject.Find ("INVESTIGATION MANAGER").GetComponent<InvestigationManager> ();
		
		
		if (GetComponent<AlchemicGrid>().alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
			if (investigationManager.alchemicFlags [1].hasFilter == true)
				blockedTablePosition = 99;	//ya tiene filtro
			
			
			if (investigationManager.alchemicFlags [1].hasHematite == true){// llenar tanque 4
				isTank4Blocked = false;
				
			}
		} if (GetComponent<AlchemicGrid>().alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {	
			
			if (investigationManager.alchemicFlags [2].hasAquaFortis == true){// llenar tanque 5
				isTank5Blocked = false;
			}
			
			
			
			
			if (investigationManager.alchemicFlags [2].hasBismuth == true){// llenar tanque 4
				isTank4Blocked = false;
			}
			
		}
		
	}
	


	
	
	
	
	/// <summary>
	/// Eases alpha toward 1 by deltaTime per frame, about 1.7% of the remaining amount at 60 fps.
	/// </summary>
	public void FadeInProduct(){
		Color col = alchResult.material.color;
		alchResult.material.color = new Color( col.r , col.g , col.b , Mathf.Lerp(col.a , 1, Time.deltaTime * 1f) ) ;
	}

	
	/// <summary>
	/// "Off" fades to alpha 0 and "on" to alpha 1, including children other than Censer, through
	/// _TintColor. GenericShadowA is forced to black and eases toward alpha 0.3.
	/// </summary>
	public void CrossFadePot(){

		Color col = alchPotOff.renderer.material.color;
		alchPotOff.renderer.material.color = new Color( col.r , col.g , col.b , Mathf.Lerp(col.a , 0 , Time.deltaTime * 1f) );
		for(int i=0;i <= alchPotOff.transform.childCount - 1 ; i++){
			if(alchPotOff.transform.GetChild(i).name != "Censer")
			{
				col = alchPotOff.transform.GetChild(i).renderer.material.GetColor("_TintColor");
				alchPotOff.transform.GetChild(i).renderer.material.SetColor("_TintColor" , new Color(col.r , col.g , col.b , Mathf.Lerp(col.a , 0, Time.deltaTime * 1f)));
			}
		}


		col = alchPotOn.renderer.material.color;
		alchPotOn.renderer.material.color = new Color( col.r , col.g , col.b , Mathf.Lerp(col.a , 1 , Time.deltaTime * 1f) );
		for(int i=0;i <= alchPotOn.transform.childCount - 1 ; i++){
				if(alchPotOn.transform.GetChild(i).name != "Censer")
				{
					col = alchPotOn.transform.GetChild(i).renderer.material.GetColor("_TintColor");
						if(alchPotOn.transform.GetChild(i).name ==  "GenericShadowA") {
							alchPotOn.transform.GetChild(i).renderer.material.SetColor("_TintColor" , new Color(0, 0, 0, Mathf.Lerp(col.a , 0.3f, Time.deltaTime * 1f)));
						}else{
							alchPotOn.transform.GetChild(i).renderer.material.SetColor("_TintColor" , new Color(col.r , col.g , col.b , Mathf.Lerp(col.a , 1, Time.deltaTime * 1f)));
				}
			}
		}
	}
	
	/// <summary>
	/// Children other than Censer and GenericShadow take the parent's main color with alpha 0 (on)
	/// or 1 (off).
	/// </summary>
	public void CrossFadeInit(){
		
		alchPotOn.SetActive(true);
		alchPotOff.SetActive(true);
		
		Color col = alchPotOn.renderer.material.color;
		alchPotOn.renderer.material.color = new Color( col.r , col.g , col.b , 0); //on turbio
		for(int i=0;i <= alchPotOn.transform.childCount - 1 ; i++){
			if(alchPotOn.transform.GetChild(i).name != "Censer" && alchPotOn.transform.GetChild(i).name != "GenericShadow")
			{
				col = alchPotOn.renderer.material.color;
				alchPotOn.transform.GetChild(i).renderer.material.SetColor("_TintColor" , new Color(col.r , col.g , col.b , 0));
			}
		}
		
		col = alchPotOff.renderer.material.color;
		alchPotOff.renderer.material.color = new Color( col.r , col.g , col.b , 1);
		for(int i=0;i <= alchPotOff.transform.childCount - 1 ; i++){
			if(alchPotOff.transform.GetChild(i).name != "Censer" && alchPotOff.transform.GetChild(i).name != "GenericShadow")
			{
				col = alchPotOff.renderer.material.color;
				alchPotOff.transform.GetChild(i).renderer.material.SetColor("_TintColor" , new Color(col.r , col.g , col.b , 1));
			}
		}
	}
	
	
	
	/// <summary>
	/// Picks the color property by shader name; materials with other shaders are left untouched.
	/// </summary>
	public void setAlpha (Material material , float a){

		if(material.shader.name == "Transparent/Diffuse" || material.shader.name == "Transparent/VertexLit"){
			material.color = new Color(material.color.r , material.color.g , material.color.b , a);
		}else if(material.shader.name == "Particles/Alpha Blended" || material.shader.name == "Particles/Additive"){
			material.SetColor("_TintColor" , new Color(material.GetColor("_TintColor").r , material.GetColor("_TintColor").g , material.GetColor("_TintColor").b , a));
		}
	}
	
	
	/// <summary>
	/// Shows the product at full alpha only if the grid's holder already holds an object.
	/// </summary>
	public void  InitAlchResult() {
		//Fade in Product
		if(alchemicGrid.miniObjectHolder.GetComponent<MiniObjectHolder>().objectThatImHolding != MiniObjectHolder.MiniObject.empty){
			Color col = alchResult.material.color;
			alchResult.material.color = new Color( col.r , col.g , col.b , 1 ) ;
		}else{
			Color col = alchResult.material.color;
			alchResult.material.color = new Color( col.r , col.g , col.b , 0 ) ;
		}
	}

	/// <summary>
	/// Acts on the first AudioSource on this GameObject, easing its volume toward 0 each frame.
	/// </summary>
	public void FadeOutAudio(){
		float vol = GetComponent <AudioSource>().volume;
		GetComponent<AudioSource>().volume = Mathf.Lerp(vol, 0, Time.deltaTime * 1f);
	}
}
