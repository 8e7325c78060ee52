using UnityEngine;
using System.Collections.Generic;
using System;

//this counter displays a number with instances of the digit objects found under the child "Numbers" (sorted by name, 0 to 9).

public class ScoreCounter : MonoBehaviour {
	//struct to save the position of the number and the number (according to the image) together.
	//normally sorting by transform positions could do this but the order is rendering dependend.
	struct NumberClass {
		public Transform trans;
		public int num;
	}

	//fixed digit count of the counter
	private int digits = 4;

	//dictionary of all numbers. the key of the dictionary stands for the number, the list are the available instanciated numbers assigned to the key
	private Dictionary<int,List<NumberClass>> numbers = new Dictionary<int, List<NumberClass>>();

	//the active numbers of the screen.
	private List<NumberClass> activeNumbers = new List<NumberClass>();

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		//need transform to change the order and to get access to the children.
		Transform parent=transform.Find("Numbers");
		
		//list for copiing the values
		List<Transform> pref=new List<Transform>();
		foreach(Transform p in parent){
			pref.Add(p);
		}

		//sorting by name
		pref.Sort(delegate(Transform t1,Transform t2){return t1.name.CompareTo(t2.name);});
		
		
		//lists all children by order (0 to N) and creates for each child a list with x instantiations of this element (x==digits)
		//all given instances are getting a number thats equal to the given position in "pref"
		for(int i=0;i<pref.Count;i++){
			//each iteration creates a list of x instantiations of one image 
			var pool=new List<NumberClass>();
			
			//create this amount of instantiations
			for(int x=0;x<digits;x++){
				// Each digit pool ends up with five objects (four clones plus the original), so a
				// score can show any one digit at most five times, e.g. 11111.
				var instance=(GameObject)Instantiate(pref[i].gameObject);
				// Clones go under Numbers, beside the originals, so they share the same local
				// space.
				instance.transform.parent=parent;
				NumberClass nc=new NumberClass(); nc.num=i; nc.trans=instance.transform;
				pool.Add(nc);
				instance.SetActive(false);
			}
			NumberClass original = new NumberClass(); original.num=i; original.trans=pref[i];
			pool.Add(original);
			pref[i].gameObject.SetActive(false);
			numbers.Add (i,pool);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Writes the new score.
	/// </summary>
	/// <param name="score">Score that should be displayed</param>
	private void WriteScore(int score){
		
		//get the digits of the score
		int[] scoreDigits = digitArr(score);
		
		//reverse for easing going threw it
		System.Array.Reverse (scoreDigits);
		
		//since the active numbers will be set =false first add them to the queue of the dict.
		foreach(NumberClass nc in activeNumbers){
			nc.trans.gameObject.SetActive(false);
			numbers [nc.num].Add (nc);
		}
		
		//clear the queue
		activeNumbers.Clear();
		
		//this float is used to templerarily save the position of the correspoding digit of the score
		float xPos = 0;
		
		//iterate trough all digits of the score
		foreach ( int num in scoreDigits) {
			//get the object from the queue
			NumberClass current = numbers [num] [0];
			numbers [num].RemoveAt (0);
			
			//display it
			current.trans.gameObject.SetActive (true);
			// Digits are placed right to left, one unit apart: for 123, the 3 sits at x=10, the 2
			// at 9 and the 1 at 8.
			current.trans.localPosition=new Vector3(10-xPos,-0.85f,0.1f);
			xPos++;
			 //push it on the render queue for displaying
			activeNumbers.Add (current);
		}
	}

	/// <summary>
	/// Digits the arr.
	/// </summary>
	/// <returns>an array containing the digits of the given integer.</returns>
	/// <param name="n">given integer</param>
	public static int[] digitArr(int n) {
		// Zero gives the single digit 0 instead of an empty array.
		if(n==0)
			return new int[1];
		
		List<int> digits = new List<int>();
		// Expects n >= 0, since a negative n gives negative remainders. For example, 407 collects
		// 7, 0, 4, which is then reversed to 4, 0, 7.
		while(n!=0) {
			digits.Add(n%10);
			n = n/10;
		}
		
		int[] ret = digits.ToArray();
		Array.Reverse(ret);
		return ret;
	}
}
