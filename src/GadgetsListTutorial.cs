/*
 * Tutorial version of the gadget chain, with the same offset moves, three-digit code and timed
 * level end. Using a gadget activates the next gadget's scale plane, and IDs past the list toggle
 * ExitScalePlane. At the level end it guarantees a saved Level of at least 2, blinks the green
 * card reader every 0.5 s and loads the next index below 11. GadgetDisappear lifts by 1000 rather
 * than 100.
 */
using UnityEngine;

public class GadgetsListTutorial : MonoBehaviour {
	[SerializeField]
	public GadgetTypeTutorial[] Gadget;
	public AudioSource TakeGadgetAudio;
	public TextMesh[] CodeText;
	public string  CodeNumber;
	public Transform CodePlane;
	public AudioSource CodeClickAudio;
	public PMenuTutorial Menu;
	public Transform MCamera;
	public TextMesh GadgetName;
	public Transform LoadingText;
	public Transform KeyCard_Reader_green;
	public Transform  PauseButton;
	public Vector3 EndCameraPosition;
	public Vector3 EndAngle;
	Quaternion EndCameraRotation;
	public Transform ExitScalePlane;

	public AudioSource DoorAudio;
	public Animation DoorAnimation;
	bool LevelEnding;

	/// <summary>
	/// Flipped by ExitBlink and copied to KeyCard_Reader_green's active state, so the light
	/// alternates on each repeat.
	/// </summary>
	bool Blink;

	string CurrentLevel;
	void CameraMoveToDoor(){
		LevelEnding = true;
	}

	/// <summary>
	/// Same digit wrap and match as the level version. It leaves the buttons alone and prints the
	/// current combination to the console after each click.
	/// </summary>
	public void Coding(int num){
		int a = System.Convert.ToInt32(CodeText[num].text);
		a++;
		if(a == 10)
			a = 0;
		string b = System.Convert.ToString(a);
		CodeText[num].text = b;
		string s=CodeText[0].text+CodeText[1].text+CodeText[2].text;
		CodeClickAudio.Play();
		print("str="+s);
		if(CodeNumber==CodeText[0].text+CodeText[1].text+CodeText[2].text){
			//код правильный, надо выполнить Scale нужного гаджета
			//и переместить Event_Gadget
			Vector3 b2=CodePlane.position;
			b2.y+=1000;
			CodePlane.position=b2;
			MenuGadgetDisappear(Menu.Gadget_Number);
			GadgetDisappear(Menu.Gadget_Number);
			Menu.Coding=false;
		}
	}
	
	void ExitBlink(){
		Blink=!Blink;
		KeyCard_Reader_green.gameObject.SetActive(Blink);
	}
	public void GadgetDisappear(int ID){
		Vector3 b=Gadget[ID].Gadget.position;
		b.y+=1000;
		Gadget[ID].Gadget.position=b;
	}
	
	public int GadgetsCount(){
		return Gadget.Length;
	}

	public Transform GetEventGadget(int ID){
		return Gadget[ID].Event_Gadget;
	}

	public Transform GetGadget(int ID){
		return Gadget[ID].Gadget;
	}

	public Transform GetMenuGadget(int ID){
		return Gadget[ID].Menu_Gadget;
	}
	
	public Transform GetShowGadget(int ID){
		return Gadget[ID].ShowGadet;
	}
	
	void Loading(){
		LoadingText.gameObject.SetActive(true);
	}
	public void MenuGadgetAppear(int ID){
		Vector3 b=Menu.Menu_Plane.position;
		b.z-=5;
		Gadget[ID].Menu_Gadget.position=b;
	}
	/// <summary>
	/// Activates the scale plane of the next gadget, ID+1, rather than this one, so the last gadget
	/// activates none. The icon, swap, Code handling and sound match the level version.
	/// </summary>
	public void MenuGadgetDisappear(int ID){
		
		if(ID < Gadget.Length-1){
			Gadget[ID+1].ScaleCameraPlane.gameObject.SetActive(true);
		}
		//удаление с меню пейн "Menu_plane"
		Vector3 c=Gadget[ID].Menu_Gadget.position;
		c.y+=1000;
		Gadget[ID].Menu_Gadget.position=c;
		if(!Gadget[ID].HasAnimation){
			//переносим невидимый в позицию того, что будет заменяем
			c=Gadget[ID].Gadget_After_Event.position;
			c.y-=100;
			Gadget[ID].Gadget_After_Event.position=c;
			
			c=Gadget[ID].Event_Gadget.position;
			c.y+=100;
			Gadget[ID].Event_Gadget.position=c;
			
			if(Gadget[ID].Event_Gadget.tag == "Code"){
				Vector3 buf = Gadget[ID].Event_Gadget.position;
				buf.y += 100;
				Gadget[ID].Event_Gadget.position = buf;

			}
		}else{
			//анимация гаджета
			if(Gadget[ID].Event_Gadget.tag != "Code")
				Gadget[ID].GadgetAnimation.Play();
		}
		if(Gadget[ID].HasSound){
			Gadget[ID].GadgetSound.Play();
		}

		if(ID < Gadget.Length-1){
			ID++;
			c=Gadget[ID].Gadget.position;
			c.y-=100;
			Gadget[ID].Gadget.position=c;
		}else{
			
			//Level Ending
			//------------------------------------------------------------
			if(PlayerPrefs.GetInt("Level")<2){
				int temp=2;
				PlayerPrefs.SetInt("Level",temp);
			}
		
			InvokeRepeating("ExitBlink",0.0f,0.5f);
			Menu.SetPause=true;
			PauseButton.gameObject.SetActive(false);
			DoorAudio.Play();
			DoorAnimation.Play();
			Invoke("CameraMoveToDoor",2.0f);
			Invoke("Loading",3.2f);
			Invoke("NewLevel",4.0f);
		}
	}
	
	/// <summary>
	/// Indices below 11 advance by one (4 → 5). Index 11 or higher reloads the same scene.
	/// </summary>
	void NewLevel(){

		
		int temp=Application.loadedLevel;
		if(temp<11)
			Application.LoadLevel(temp+1);
		else
			Application.LoadLevel(temp);

	}

	/// <summary>
	/// IDs inside the list flip that gadget's scale plane. Any other ID flips ExitScalePlane.
	/// </summary>
	public void ScalePlaneOnOff(int ID){
		
		if(ID < Gadget.Length){
			if(Gadget[ID].ScaleCameraPlane.gameObject.activeSelf){
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(false);
			}else{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
			}
		}else{
			if(ExitScalePlane.gameObject.activeSelf){
				ExitScalePlane.gameObject.SetActive(false);
			}else{
				ExitScalePlane.gameObject.SetActive(true);
			}
		}
	}
	
	public void ShowGadget(int ID){
		Menu.Showing=true;
		Gadget[ID].ShowGadet.animation.Play();
		if(Gadget[ID].Gadget_Name!=string.Empty){
			GadgetName.text=Gadget[ID].Gadget_Name;
		}else{
			GadgetName.text=Gadget[ID].Gadget.name;
		}
		GadgetName.gameObject.SetActive(true);
	}
	
	public void ShowGadgetDisappear(int ID){
		TakeGadgetAudio.Play();
		Vector3 b=Gadget[ID].ShowGadet.position;
		b.y+=100;
		Gadget[ID].ShowGadet.position=b;
		if(Gadget[ID].Event_Gadget.tag != "Code")
			Gadget[ID].ShowGadet.animation.Stop();
		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}

	void Start () {
		EndCameraRotation.eulerAngles = EndAngle;
		MCamera = Camera.main.transform;
		for(int i=0;i<Gadget.Length;i++){
			Gadget[i].ShowGadet.parent = MCamera;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Eases the camera as in the level version until it is within 0.2 units of the end
		// position. This version does not touch camera movement control.
		if(LevelEnding){
			MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*2);
			MCamera.position=Vector3.Lerp(MCamera.position,EndCameraPosition,Time.deltaTime*2);
			
			if(Vector3.Distance(MCamera.position,EndCameraPosition)<0.2f)
				LevelEnding=false;
		}
	}
	
}
