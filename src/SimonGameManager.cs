/*
 * Runs a Simon-style memory game: a note list is split into phases of growing length, Simon plays
 * each phase on a tempo, then the player must repeat it key by key. Update drives this: while
 * simonPlaying it plays notes and hands over 0.3 s after the last one. Once the player reaches the
 * end of a phase, it waits 0.5 s and plays the next phase, until all phases are done. A wrong note
 * costs a life and shows try-again.
 */
using UnityEngine;
using System.Collections;

public class SimonGameManager : MonoBehaviour {
	public SimonGameGui gameGui;
	public SimonKeyboard teclado;

	public Light simonTurnLight;
	public Light playerTurnLight;
	
	private bool simonPlaying;
	private float playerTurnDelay;	
	private float simonTurnDelay;
	
	private int playingHeader; //index de la nota que está tocando
	private float tempoTimer;
	
	private ArrayList[] fases;
	private int currentFase;
	private ArrayList playingFase;

	int[] lastSong;
	int songId;
	int levelId;

	public GameObject [] titles;

	public LifeCounter lifeCounter;

	float levelTime;

	public float tempo = 0.5f;
	private int lifes = 3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		levelTime += Time.deltaTime;
		if (simonPlaying) {
			if(playerTurnDelay>0){
				playerTurnDelay -= Time.deltaTime;
				if(playerTurnDelay<=0){
					startPlayerTurn();
				}
			}else{
				tempoTimer+=Time.deltaTime;
				if(tempoTimer>tempo){
					tempoTimer=0;
					if(playingHeader<playingFase.Count){
						playNote((int)playingFase[playingHeader]);
						playingHeader++;
					}else{
						// Re-armed on each tempo tick after the last note, then counted down in
						// the branch above.
						playerTurnDelay=0.3f;
					}
				}
			}
		} else if(playingFase != null){
			if(simonTurnDelay>0){
				simonTurnDelay -= Time.deltaTime;
				if(simonTurnDelay<=0){
					playFase(0.3f, tempo, fases[currentFase]);
				}
			}else if(playingHeader>=playingFase.Count){
				currentFase++;
				if(currentFase>=fases.Length){
					onPlayerWins();
				}else{
					simonTurnDelay=0.5f;
				}
			}
		}
	}

	public void onPlayerWins()
	{
		// The best remaining-lives count is kept per song and level; winning song 2 level 1 with 2
		// lives sets "2-1-stars" to 2 unless it is already higher.
		int stars = PlayerPrefs.GetInt (songId + "-" + levelId + "-stars");
		if (stars < lifes) {
			PlayerPrefs.SetInt (songId + "-" + levelId + "-stars", lifes);
		}

		gameGui.playerWin ();
		playingFase = null;
	}

	public void repeat(){
		simonTurnDelay = 0.1f;
	}

	public void playLevel(float delay, float tempo, int [] notes, int song, int level)
	{
		gameGui.startGame ();
		levelTime = 0;
		lifes = 3;
		lifeCounter.setTo (lifes);
		songId = song;
		levelId = level;
		startLevel (delay, tempo, notes, song, level);
	}

	public void startLevel(float delay, float tempo, int [] notes, int song, int level)
	{
		if(notes==null)
			return;

		lastSong = notes;
		songId = song;
		levelId = level;
		showTitle ();
		// Phase i is the shortest prefix of notes holding i+1 non-zero entries: {3,0,5,2} gives
		// {3}, {3,0,5}, {3,0,5,2}.
		int n = 0;
		for(int i=0;i<notes.Length;i++){
			if(notes[i]>0){
				n++;
			}
		}
		fases = new ArrayList[n];

		for(int i=0;i<n;i++){
			fases[i] = new ArrayList();
			int j=0;
			while(cantidadDeNotas(fases[i])<i+1 && j<notes.Length){
				fases[i].Add(notes[j]);
				j++;
			}
		}

		currentFase = 0;
		playFase (delay, tempo, fases [currentFase]);
	}

	public int cantidadDeNotas(ArrayList notes){
		int n=0;
		for(int i=0; i<notes.Count;i++){
			if((int)notes[i]!=0){ 
				n++;
			}
		}

		return n;
	}

	public void playFase(float delay, float tempo, ArrayList fase)
	{
		startSimonTurn ();
		tempoTimer = -delay;
		playingFase = fase;
		this.tempo = tempo;
	}

	public void playNote(int note)
	{
		if(note>0){
			teclado.playNote (note - 1);
		}else{
			// A zero is a rest: the timer is set to half the tempo, so the next note comes after
			// half a beat.
			tempoTimer=tempo/2;
		}
	}

	public void startPlayerTurn(){
		gameGui.startPlayerTurn ();
		simonPlaying = false;
		playingHeader = 0;
		if (simonTurnLight != null) {
			simonTurnLight.enabled=	false;
		}

		if (playerTurnLight != null) {
			playerTurnLight.enabled = true;
		}
	}

	public void startSimonTurn(){
		gameGui.startSimonTurn ();
		simonPlaying = true;
		playingHeader = 0;
		if (simonTurnLight != null) {
			simonTurnLight.enabled=	true;
		}
		
		if (playerTurnLight != null) {
			playerTurnLight.enabled = false;
		}
	}

	public bool playerPlays(int note){
		print ("pianolog:  toco:" + note);
		// Returns false during Simon's turn; otherwise true, whether the note was right, wrong or
		// there is no phase.
		if (simonPlaying) {
			print ("pianolog: NO ES MOMENTO DE TOCAR!");
			return false;
		}
		if(playingFase!=null && playingHeader<playingFase.Count){
			if((int)playingFase[playingHeader]==note){
				playingHeader++;
				// Rests are skipped, so the player only has to press real notes.
				while(playingHeader < playingFase.Count && (int)playingFase[playingHeader]==0){
					playingHeader++;
				}
			}else{
				gameGui.playerLoose();
				print ("pianolog:  toco:" + note + " y se esperaba:" + playingFase[playingHeader]);
				lifes--;
				lifeCounter.setTo(lifes);
			}
		}

		return true;
	}

	public void quitGame()
	{
		endGame ();
	}

	public void endGame()
	{
		playingFase = null;
		startPlayerTurn ();
	}

	public void repeatLevel()
	{
		// With no lives left, the level is rebuilt from the stored notes with full lives.
		// Otherwise the current phase is replayed 0.1 s later through the simonTurnDelay branch in
		// Update.
		if (lifes <= 0) {
			playingFase = null;
			lifes = 3;
			lifeCounter.setTo (lifes);
			startLevel (0.5f, tempo, lastSong, songId, levelId);
		} else {
			repeat();
		}
	}

	public void nextLevel()
	{
	}

	public void showTitle()
	{
		if (titles != null) {
			foreach(GameObject go in titles){
				go.SetActive(false);
			}
			if(songId<titles.Length) {
				titles[songId].SetActive(true);
			}
		}
	}
}
