using UnityEngine;
using System.Collections;
using System.IO;

public class generateRandomDoc : MonoBehaviour {
	string lines; 
	// use to store random num
	ArrayList alreadyAssinged;
	int randomNum;
	int lengthLevel;
	// Use this for initialization
	void Start () {
		lengthLevel = 15;
		randomNum = 0;
		alreadyAssinged = new ArrayList();
		generateNum();
		createDoc();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void generateNum(){
		alreadyAssinged.Clear();
		print ("isclear :" + alreadyAssinged.Count);
		// A duplicate draw decrements i so that slot is drawn again; values come from 0 to 39, the
		// plain object numbers (40 is the "-" marker), and are kept distinct.
		for(int i=0; i<lengthLevel; i++){
			randomNum = Random.Range(0,40); // generate random number
				int j =0;
				bool isScore = false;
				for(j=0; j<alreadyAssinged.Count; j++){
					if(randomNum == (int)alreadyAssinged[j]){ 
						isScore = true;
					}
				}
				
				if(isScore == false){
					
					alreadyAssinged.Add(randomNum);
				}else{
						i--;
					}
		}
	}

	void createDoc(){
		int i, j = 0;
		// Writes 15 rows, each a comma-joined list followed by "}," and a new line starting with
		// "{".
		for(i = 0; i<15; i++){
			for(j=0; j<lengthLevel; j++){
				// lines starts null; string concatenation treats it as empty.
				lines += alreadyAssinged[j];
				if(j+1 < lengthLevel){
					lines += ",";
				}
			}lines += "},";
			lines += "\r\n{";
			// Each row gets a fresh set of numbers.
			generateNum();
		}
		StreamWriter writer = new StreamWriter("/Users/galrirel/Desktop/ITH_levels/level10.odt");
		writer.WriteLine(lines);
		writer.Close();
	}
}
