/*
 * Runs Conway's Game of Life on a square grid whose side comes from a slider, showing each live
 * cell by enabling a pooled cube, and drives the play, record, rewind, random, wall and ad
 * buttons. Reset rebuilds the pool and arrays for the current size and calls Stop, which clears
 * the board and lays tagged touch cells named "row,col". Update edits cells by touch while not
 * playing. Starting play saves a rewind snapshot, then Sample steps one generation per frame from
 * nextLED into itself via the arrayLED snapshot. Cell index is row*maxCol+col, with col as world x
 * and row as world y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random= UnityEngine.Random;

public class Prefab : MonoBehaviour {
	
	public GameObject poolCube_1;
	/// <summary>
	/// One cube per cell, same index as the LED arrays; a cube is active exactly when its cell was
	/// last set alive.
	/// </summary>
	List	<GameObject>	Cube_1s;
	public int maxRow = 40;
	public int maxCol = 40;
	public bool playFlg = false;
	public GameObject cube_0;
	public GameObject cube_1;
	public GameObject cube_Run;
	public GameObject wallAnimation;
	public GameObject _wallAnimation;
	public GameObject recAnimation;
	public GameObject rewindAnimation;
	public GameObject randAnimation;
	/// <summary>
	/// Snapshot of the previous generation that Sample reads neighbours from, so writes to nextLED
	/// during a pass cannot affect other cells of the same pass.
	/// </summary>
	private int[]	arrayLED;
	/// <summary>
	/// Current live state, 1 alive and 0 dead; touch, random fill, rewind and Sample all write
	/// here.
	/// </summary>
	private int[] 	nextLED;
	/// <summary>
	/// Board saved when play starts, sized rewindVal*rewindVal; Reset does not resize it.
	/// </summary>
	private int[] 	rewindLED;
	/// <summary>
	/// Side length of the saved board; 0 means nothing has been saved, which disables Rewind.
	/// </summary>
	public	int	rewindVal = 0;
	public bool rewindFlg = false;
	public bool randFlg = false;
	public	bool touchFlg = false;
	/// <summary>
	/// Live neighbour count of the cell Sample is evaluating, reset to 0 per cell.
	/// </summary>
	private	int 	field	=	0;
	public int valRowCol = 40;

// Life表示
	public GameObject LabelLife;
	private dfLabel life_label;
	private int lifeVal = 0;
// Birth表示
	public GameObject LabelBirth;
	private dfLabel birth_label;
	private int birthVal = 0;
// Death表示
	public GameObject LabelDeath;
	private dfLabel death_label;
	private int deathVal = 0;
	
// Slider
	public GameObject Slider;
	private dfSlider _slider;
	public	GameObject	Button_start;
	private	dfButton	button_start;
	public	GameObject	Button_stop;
	private	dfButton	button_stop;
	public GameObject Button_Wall;
	private dfButton button_wall;
	public GameObject Button_NoWall;
	private dfButton button_nowall;
	public GameObject Button_Rec;
	private dfButton button_rec;
	public GameObject Button_RecStop;
	private dfButton button_recStop;
	public Camera Cam;
	private Camera _camera;
	private bool recFlg = false;
	private bool wallFlg = false;
	private bool rewindWallFlg = false;
	/// <summary>
	/// Name of the last cell toggled in the current touch, so dragging across one cell toggles it
	/// once.
	/// </summary>
	private string beganName;
	public GameObject PanelReview;
	private dfPanel panelReview;
	/// <summary>
	/// Set when a normal play starts and cleared once Ad shows anything, so each play offers at
	/// most one ad or review prompt.
	/// </summary>
	private bool AdFlg = false;

	void	Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

// Use this for initialization
	void	Start() {
		panelReview = PanelReview.GetComponent<dfPanel>();
		button_start = Button_start.GetComponent<dfButton>();
		button_stop = Button_stop.GetComponent<dfButton>();
		button_wall = Button_Wall.GetComponent<dfButton>();
		button_nowall = Button_NoWall.GetComponent<dfButton>();
		button_rec = Button_Rec.GetComponent<dfButton>();
		button_recStop = Button_RecStop.GetComponent<dfButton>();
		life_label = LabelLife.GetComponent<dfLabel>();
		birth_label = LabelBirth.GetComponent<dfLabel>();
		death_label = LabelDeath.GetComponent<dfLabel>();
		_slider = Slider.GetComponent<dfSlider>();
		_camera = Cam.GetComponent<Camera>();
		arrayLED = new int[maxRow * maxCol];
		nextLED	 = new int[maxRow * maxCol];
		rewindLED = new int[maxRow * maxCol];
		Reset();
		if(soundFlg)
			SoundManager.Instance.PlayBGM((int)FieldSound.FS_Start);
	}
	
	private bool soundFlg = true;

	/// <summary>
	/// Rebuilds everything for the chosen size: the slider value normally, or the saved rewindVal
	/// when rewinding, in which case the slider is also moved to match.
	/// </summary>
	private void	Reset(){
		StopCoroutine ("Run");
		DestroyRun ();
		if(rewindFlg){
			valRowCol = rewindVal;
			_slider.Value = rewindVal;
		}else{		
			valRowCol = (int)_slider.Value;
		}
		maxRow = valRowCol;
		maxCol = valRowCol;
		System.Array.Resize(ref arrayLED, maxRow * maxCol);
		System.Array.Resize(ref nextLED, maxRow * maxCol);
		// Old pool cubes are destroyed before a pool of maxRow*maxCol inactive cubes is made,
		// since the size may have changed.
		if(Cube_1s!=null)
			foreach(GameObject go in Cube_1s.ToArray()){
				Cube_1s.Remove(go);
				Destroy(go);
			}
		Cube_1s = new List<GameObject>();
		for(int i = 0; i < maxRow * maxCol; i++){
			GameObject cube1 = (GameObject)Instantiate(poolCube_1);
			cube1.SetActive(false);
			Cube_1s.Add(cube1);
		}
		initCam();
		// Stop clears the board and lays fresh touch cells, so Reset always ends with an empty
		// editable grid; the border animation is skipped during a rewind.
		Stop ();
		if(!rewindFlg)
		StartCoroutine ("Run");
	}

	void	initCam(){
		// Sizes the view so the grid fills the screen width: visible height is 2*orthographicSize
		// = maxCol*height/width, e.g. 40 columns on 640x1136 gives 71 units high and size 35.5;
		// the position centres the grid.
		_camera.orthographicSize = ((float)maxCol / Screen.width * Screen.height)/2;
		_camera.transform.position = new Vector3((maxCol-1) / 2f, (maxRow-1) / 2f, -10);

	}

	/// <summary>
	/// Ends play or recording and returns to an empty editable board; callers that need the board
	/// afterwards (Rand, Rewind) refill it after this.
	/// </summary>
	void	Stop(){
		randFlg = false;
		touchFlg = false;
		button_start.IsVisible = true;
		button_stop.IsVisible = false;
		button_rec.IsVisible = false;
		button_recStop.IsVisible = false;
		if(!recFlg){
		// Ad threshold grows with grid size, e.g. side 40 gives 40*1200-10000 = 38000 survivals;
		// recorded runs never trigger it.
		int lifeAd = valRowCol * 1200 - 10000;
		if(lifeVal>lifeAd)
			Ad();
		}
		lifeVal = 0;
		life_label.Text = "LIFE: "+lifeVal.ToString("0");
		birthVal = 0;
		birth_label.Text = "BIRTH: "+birthVal.ToString("0");
		deathVal = 0;
		death_label.Text = "DEATH: "+deathVal.ToString("0");
		// Touch cells are removed while playing, so they are rebuilt here and initPrefab also
		// zeroes nextLED and hides every cube.
		DestroyPre();
		initPrefab ();
		playFlg = false;
		// Rec is stopped too, or a run still in its first second would start after the stop.
		// Recording is stopped and shared here.
		StopCoroutine ("Sample");
		StopCoroutine ("Rec");
		if(recFlg){
			recFlg = false;
			string gameName = "GAME of LIFE";
			Everyplay.SetMetadata("GAMEofLIFE",gameName);
			Everyplay.SharedInstance.StopRecording();
			Everyplay.SharedInstance.ShowSharingModal();
			
		}
	}

	public void Ad(){
		if(AdFlg){
		// Range(1,30) yields 1 to 29: 1 shows an interstitial (1 in 29), 2 to 4 open the review
		// panel if ReviewFlg is 0 (3 in 29), anything else does nothing and keeps AdFlg set.
		int rand = Random.Range(1,30);
		if(rand==1){
		GoogleMobileAd.ShowInterstitialAd();
		AdFlg = false;

			}else if(rand==2||rand==3||rand==4){
				if(PlayerPrefs.GetInt("ReviewFlg")==0){
					panelReview.SendMessage("ClickInfo");
					AdFlg = false;
				}
			}else{
		}
		}
	}
	
	void	DestroyPre(){
		GameObject[] prefabs = GameObject.FindGameObjectsWithTag("Prefabs");
		foreach(GameObject prefab in prefabs){
			Destroy(prefab);
		}
	}
	
	void	DestroyRun(){
		GameObject[] runs = GameObject.FindGameObjectsWithTag("Run");
		foreach(GameObject run in runs){
			Destroy(run);
		}
	}
	/// <summary>
	/// Lays one cube_0 touch cell per grid square named "row,col", the name CheckLEDArr matches,
	/// and empties the board.
	/// </summary>
	void	initPrefab(){
		int index = 0;
		for(int row = 0; row<maxRow ;row++){
			for(int col = 0; col < maxCol; col++){
				string	X = string.Empty + row;
				string	Y = string.Empty + col;
				Vector3 position = new Vector3(1f * col, 1f * row, 0f);
				GameObject cube 	= Instantiate(cube_0, position, Quaternion.identity) as GameObject;
				cube.name = X + "," + Y;
				Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
				Cube_1s[index].SetActive(false);
				Cube_1s[index].name = X + "," + Y;
					nextLED[index] = 0;
				index ++;
			}
		}
	}
	
	/// <summary>
	/// One handler for all buttons, switched on the button name.
	/// </summary>
	private	void	PressButton(string buttonName){
		Vector3 buttonAnime = new Vector3(100f, 100f, 0.4f);
		switch(buttonName){
		case "Start":
		case "Rec":
			if(recFlg){
				button_rec.IsVisible = false;
				button_recStop.IsVisible = true;
				Everyplay.SharedInstance.StartRecording();
			}else{
				button_start.IsVisible = false;
				button_stop.IsVisible = true;
				//Ad
				GoogleMobileAd.LoadInterstitialAd();
			}
			StopCoroutine("Run");
			DestroyRun();

			// Fills the board randomly only if the player neither randomised nor touched it, and
			// either did not just rewind or has no snapshot; otherwise the current board is
			// played.
			if(!randFlg&&!touchFlg&&!rewindFlg||!randFlg&&!touchFlg&&rewindVal==0){
				RandPrefab();
			}
			rewindFlg = false;
			// Snapshot of the starting board and wall setting, restored by Rewind.
			rewindVal = maxRow;
			System.Array.Resize(ref rewindLED, rewindVal*rewindVal);
			nextLED.CopyTo(rewindLED, 0);
			rewindWallFlg = wallFlg;

			playFlg = true;
			// Touch cells are removed during play, and Update ignores touches while playFlg is
			// set.
			DestroyPre();
			if(recFlg){
			AdFlg = false;
			// Recording waits one second in Rec before generations start; normal play starts at
			// once and arms the ad.
			StartCoroutine("Rec");
			}else{
			AdFlg = true;
			StartCoroutine ("Sample");
			}
			break;
		case "Stop":
		case "RecStop":
			Stop();
			break;
		case "Rand":
			Stop();
			StopCoroutine("Run");
			DestroyRun();
			RandPrefab();
			GameObject	randAnime = (GameObject)Instantiate(randAnimation, buttonAnime, Quaternion.identity);
			Destroy(randAnime, 0.5f);
			break;	
		case "Rewind":
			// Restores the saved wall setting and buttons, clears via Stop, then RewindPrefab
			// resizes to the saved side and refills the board.
			if(rewindVal!=0){
			if(rewindWallFlg){
				wallFlg = true;
				button_wall.IsVisible = true;
				button_nowall.IsVisible = false;
			}else{
				wallFlg = false;
				button_wall.IsVisible = false;
				button_nowall.IsVisible = true;
			}
			GameObject	rewindAnime = (GameObject)Instantiate(rewindAnimation, buttonAnime, Quaternion.identity);
			Destroy(rewindAnime, 0.5f);
			DestroyPre();
			Stop();
			RewindPrefab();
			}
			break;
		// While playing this stops play; otherwise it toggles recording mode, swapping the Start
		// and Rec buttons.
		case "Cam":
			if(playFlg)
				Stop();
			else if(!recFlg){
				recFlg = true;
				
				button_start.IsVisible = false;
				button_rec.IsVisible = true;
				GameObject	recAnime = (GameObject)Instantiate(recAnimation, buttonAnime, Quaternion.identity);
				Destroy(recAnime, 0.5f);
			}else{
				recFlg = false;
				button_start.IsVisible = true;
				button_rec.IsVisible = false;
			}
			break;
		case "Every":
			Stop();
			Everyplay.Show();
			break;
		case "Wall":
			// Wall setting is locked during play; this branch makes _Field count wrapped
			// neighbours, so edges wrap around.
			if(!playFlg){
			GameObject	wallAnime = (GameObject)Instantiate(_wallAnimation, buttonAnime, Quaternion.identity);
			Destroy(wallAnime, 1.2f);
			wallFlg = false;
			button_wall.IsVisible = false;
			button_nowall.IsVisible = true;
			}
			break;
		case "NoWall":
			if(!playFlg){
			GameObject	noWallAnime = (GameObject)Instantiate(wallAnimation, buttonAnime, Quaternion.identity);
			Destroy(noWallAnime, 0.5f);
			// Setting wallFlg makes _Field ignore wrapped neighbours, so edges act as dead cells.
			wallFlg = true;
			button_wall.IsVisible = true;
			button_nowall.IsVisible = false;
			}
			break;
		default:
			Debug.Log("error");
			break;
		}	
	}
	
	/// <summary>
	/// rewindFlg makes Reset use rewindVal as the size and skip the border animation; the saved
	/// board is then copied cell by cell into nextLED and the cubes.
	/// </summary>
	private void	RewindPrefab(){
		rewindFlg = true;
		Reset ();
		DestroyRun();
		int index = 0;
		for(int row = 0; row  < rewindVal; row++){
			for(int col = 0; col < rewindVal; col++){
				string	X = string.Empty + row;
				string	Y = string.Empty + col;
				if(rewindLED[index] == 0){
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(false);
					Cube_1s[index].name = X + "," + Y;
					nextLED[index] = 0;
				}else{
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(true);
					Cube_1s[index].name = X + "," + Y;
					nextLED[index] = 1;
				}
				
				index ++;
			}
		}
	}
	/// <summary>
	/// Does nothing if the board is already random until Stop clears randFlg; one pattern density
	/// is picked for the whole board.
	/// </summary>
	void	RandPrefab(){
			if(!randFlg){
			DestroyPre();
			initPrefab ();
			int 	index = 0;
			// Range(0,6) gives 0 to 5: 0 makes about 60% of cells alive (12 of 20), 1 about 50%, 2
			// and 3 about 40% (8 of 20), 4 and 5 about 20% (1 of 5).
			int rand = Random.Range(0, 6);
		for(int row = 0; row  < maxRow; row++){
			for(int col = 0; col < maxCol; col++){
				string	X = string.Empty + row;
				string	Y = string.Empty + col;
				switch(rand){
				case 0:
					int rand1 = Random.Range(0, 20);
					if(0<=rand1&&rand1<=7){
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(false);
					Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 0;
					}else{
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(true);
					Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 1;
					}
			break;		
				case 1:
					int rand2 = Random.Range(0, 2);
					if(rand2==0){
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(false);
					Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 0;
					}else{
					Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
					Cube_1s[index].SetActive(true);
					Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 1;
					}
					break;		
				case 2:case 3:
					int rand3 = Random.Range(0, 20);
					if(7<rand3&&rand3<20){
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(false);
						Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 0;
					}else{
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(true);
						Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 1;
					}
					break;
				case 4:case 5:
					int rand4 = Random.Range(0, 5);
					if(0<=rand4&&rand4<4){
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(false);
						Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 0;
					}else{
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(true);
						Cube_1s[index].name = X + "," + Y;
						nextLED[index] = 1;
					}
					break;
				default:
					Debug.Log ("error");
						break;
				}
				index ++;
			}
		}
			randFlg = true;
			}
	}
	
	/// <summary>
	/// Only while not playing: a touch that begins or moves over a cell toggles it through
	/// CheckLEDArr, once per cell per gesture.
	/// </summary>
	void	Update(){
		if(!playFlg)
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved){
				Ray ray = new Ray();
				RaycastHit hit = new RaycastHit();
				ray = _camera.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) {
					touchFlg = true;
					if(beganName != hit.collider.gameObject.name){
						CheckLEDArr( hit.collider.gameObject.name );
						beganName = hit.collider.gameObject.name;
					}
				}
			}else if(touch.phase == TouchPhase.Ended){
				beganName = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Finds the cell by comparing its "row,col" name to every index in turn, then flips its state
	/// and cube.
	/// </summary>
	void	CheckLEDArr(string name){
		int index = 0;
		for(int row = 0; row  < maxRow; row++){
			for(int col = 0; col < maxCol; col++){
				string	X = string.Empty + row;
				string	Y = string.Empty + col;
				string	XY = X + "," + Y;
				if(name == XY){
					if(nextLED[index]==1){
						Debug.Log(name + "+");
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(false);
						nextLED[index] = 0;
					}else{
						Debug.Log (name + "+");
						Cube_1s[index].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
						Cube_1s[index].SetActive(true);
						nextLED[index] = 1;
					}
				}
				index ++;
			}
		}
	}
	
	/// <summary>
	/// Counts a neighbour inside the grid.
	/// </summary>
	void	Field(int i){
		field++;
	}

	/// <summary>
	/// Counts a neighbour reached by wrapping past an edge, only when wallFlg is false.
	/// </summary>
	void	_Field(int i){
		if(!wallFlg)
			field++;
	}
	
	/// <summary>
	/// Moves one cube_Run around the border, one cell per frame: along the top row, down the right
	/// side, back along the bottom and up the left; each step removes the previous marker by its
	/// "Run" tag.
	/// </summary>
	public	IEnumerator Run(){
		for(int col = 0; col  < maxCol-1; col++){
			DestroyRun();
				int row = maxRow-1;
			Vector3 position = new Vector3(1f * col, 1f * row, 0f);
			Instantiate(cube_Run, position, Quaternion.identity);
			
			yield return null;
		}
		for(int row = maxRow-1; row  > 0; row--){
			DestroyRun();
				int col = maxCol-1;
			Vector3 position = new Vector3(1f * col, 1f * row, 0f);
			Instantiate(cube_Run, position, Quaternion.identity);
			yield return null;
		}
		for(int col = maxCol-1; col  > 0; col--){
			DestroyRun();
				int row = 0;
			Vector3 position = new Vector3(1f * col, 1f * row, 0f);
			Instantiate(cube_Run, position, Quaternion.identity);
			
			yield return null;
		}
		for(int row = 0; row  < maxRow; row++){
			DestroyRun();
				int col = 0;
			Vector3 position = new Vector3(1f * col, 1f * row, 0f);
			Instantiate(cube_Run, position, Quaternion.identity);
			yield return null;
		}
		DestroyRun();
	}
	
	private	IEnumerator Rec(){
		yield return new WaitForSeconds(1);
		yield return StartCoroutine("Sample");
	}
	
	/// <summary>
	/// Endless generation loop: copies the board, waits a frame, then evaluates every cell from the
	/// copy; it runs until Stop or a Start stops it.
	/// </summary>
	private	IEnumerator Sample(){
		while(true){
		nextLED.CopyTo(arrayLED, 0);
		int i = 0;
		yield return null;
		for(int row = 0; row  < maxRow; row++){
			for(int col = 0; col < maxCol; col++){
				field = 0;
				
					// Each of the eight neighbours is read directly if inside the grid or from the
					// opposite edge otherwise; e.g. on 40x40 the cell at row 0, col 5 (i 5) takes
					// its lower neighbour from 40*40-(40-5) = 1565, row 39 col 5.
					if(col - 1 >= 0){
						if(arrayLED[i-1]==1){
							Field(i);
						}
					}else
					if(arrayLED[maxCol-1+i]==1){
							_Field(i);
						}
					if(col + 1 <= maxCol-1){
						if(arrayLED[i+1]==1){
							Field(i);
						}
					}else
					if(arrayLED[i-(maxCol-1)]==1){
							_Field(i);
						}
					if(row + 1 <= maxRow-1){
					if(arrayLED[i+maxCol]==1){
						Field(i);
						}
					}else
					if(arrayLED[col]==1){
							_Field(i);
						}
				
					if(row - 1 >= 0){
						if(arrayLED[i-maxCol]==1){
							Field(i);
						}
					}else
				if(arrayLED[maxRow*maxCol-(maxCol-i)]==1){
							_Field(i);
					}
				
					if(col - 1 >= 0){
						if(row + 1 <= maxRow-1){
						if(arrayLED[i+(maxCol-1)]==1){
							Field(i);
						}
						}else
					if(arrayLED[col-1]==1){
						_Field(i);
						}
						}else
						if(row + 1 <= maxRow-1){
					// Left edge, lower-left neighbour wraps to the last column of the next row: i
					// + maxCol + (maxCol-1).
					if(arrayLED[maxCol*2-1+i]==1){
						_Field(i);
						}
						}else
					if(arrayLED[maxCol-1]==1){
						_Field(i);
					}
				
					if(col - 1 >= 0){
						if(row - 1>=0){
							if(arrayLED[i-(maxCol+1)]==1){
							Field(i);
							}
						}else
					if(arrayLED[maxRow*maxCol-(maxCol-(i-1))]==1){
						_Field(i);
						}
					}else
					if(row - 1>=0){
					// At col 0, i-1 is the last column of the previous row, the wrapped
					// lower-left... here upper-row diagonal neighbour.
					if(arrayLED[i-1]==1){
						_Field(i);
						}
					}else
					if(arrayLED[maxRow*maxCol-1]==1){
							_Field(i);
					}
				
					if(col + 1 <= maxCol-1){
						if(row +1 <= maxRow-1){
					if(arrayLED[i+(maxCol+1)]==1){
						Field(i);
						}
						}else
					if(arrayLED[col+1]==1){
						_Field(i);
					}
					}else
					if(row + 1 <= maxRow-1){
					if(arrayLED[i+1]==1){
						_Field(i);
						}
					}else
					if(arrayLED[0]==1){
							_Field(i);
					}
				
					if(col + 1 <= maxCol-1){
					if(row - 1 >= 0){
						if(arrayLED[i-(maxCol-1)]==1){
						Field(i);
							}
						}else
					if(arrayLED[maxRow*maxCol-(maxCol-(i+1))]==1){
						_Field(i);
						}
						}else
					if(row - 1 >= 0){
					if(arrayLED[i-(maxCol*2-1)]==1){
						_Field(i);
						}
						}else
					if(arrayLED[maxRow*maxCol-(i+1)]==1){
							_Field(i);
					}
				
				// Dead cell with exactly 3 neighbours is born and counted; other dead cells stay
				// dead without counting.
				if(arrayLED[i]==0){
					if(field==3){
						string	X = string.Empty + row;
						string	Y = string.Empty + col;
							Cube_1s[i].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
							Cube_1s[i].SetActive(true);
							Cube_1s[i].name = X + "," + Y;
							nextLED[i] = 1;
						if(birthVal<999999){
							birthVal++;
							birth_label.Text = "BIRTH: "+birthVal.ToString("0");
						}
					}else{
						nextLED[i] = 0;
					}
				}else if(field==2 || field==3){
					nextLED[i] = 1;
					if(lifeVal<999999){
						lifeVal++;
						life_label.Text = "LIFE: "+lifeVal.ToString("0");
					}
				}else{
						string	X = string.Empty + row;
						string	Y = string.Empty + col;
							Cube_1s[i].transform.localPosition = new Vector3(1f * col, 1f * row, 0f);
							Cube_1s[i].SetActive(false);
							Cube_1s[i].name = X + "," + Y;
							
					nextLED[i] = 0;
					if(deathVal<999999){
						deathVal++;
						death_label.Text = "DEATH: "+deathVal.ToString("0");
					}
				}
				i++;
			}
			}
		}
	}
}
