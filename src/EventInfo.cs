/*
 * Keeps one event's saved progress and outfit. The progress is whether the event is unlocked, the
 * best score, a model number and, for each clothing category, the chosen item index and brand
 * name. The constructor stores the event type and ID, then initOthers loads every value from
 * P31Prefs and PlayerPrefs using keys built from them. setValues either changes only the in-memory
 * fields or writes to PlayerPrefs and reads back, depending on InGameScript.instance.isItemLocked.
 * getDressIndex, getPath and getBrandName answer per category, with index -1 meaning no item
 * chosen.
 */
using UnityEngine;

/*
 class use to assign locking condition for different events
 */
public class EventInfo {

	// variables indicating that event is locked or not
	public bool isCracked;
	/// <summary>
	/// Together with type, this ID forms the "-type-eventID" suffix of every score, unlock, model
	/// and item key, so two instances with the same pair read and write the same saved data.
	/// </summary>
	public int eventID;

	/// <summary>
	/// Goes into keys through its enum name, so renaming an enum member changes which saved values
	/// are found.
	/// </summary>
	public MyGame.EventCategory type;
	public MyGame.Category currentCat;

	// user's score
	public float score;

	//function to set various characteristics of event  
	public EventInfo(MyGame.EventCategory cat,int id)
	{

		// Both type and eventID must be set before initOthers runs, because every key it reads is
		// built from them.
		eventID = id;

		type = cat;


		// Loads saved state right away, so a new instance reflects whatever was stored before.
		initOthers ();
	}

	/// <summary>
	/// Unlocks the event and offers the score. setMyScore keeps it only if it beats the best score
	/// so far, so replaying with a lower score leaves the record unchanged.
	/// </summary>
	public void levelComplete(float score)       // start of levelComplete
	{
		setCracked (true);
		setMyScore (score);
	}                                            // end of levelComplete

	// variable containing model number
	public int Model_No
	{
		get {
			// Not cached: each get reads P31Prefs under "Model_No-<type>-<eventID>" and gives 0
			// when nothing is stored, and each set writes straight through.
			return Prime31.P31Prefs.getInt ("Model_No-"+type+"-"+eventID, 0);
		}set{
			Prime31.P31Prefs.setInt ("Model_No-"+type+"-"+eventID, value);
		}
	}

	public int multiplayerOfflineID;


	// function to set whether the event is unlocked
	public void setCracked(bool b)
	{
		// The field is updated first and then saved as 1 or 0, so memory and storage agree after
		// the call.
		isCracked = b;  

		RALVENIXGameConstants.ShowLog ("set isCrackedisCracked-"+type+"-"+eventID+":::::"+b);

		if(b){
			Prime31.P31Prefs.setInt ("isCracked-"+type+"-"+eventID,1);
		}else{
			Prime31.P31Prefs.setInt ("isCracked-"+type+"-"+eventID,0);
		}
	}

	// function to check whether the event is unlocked
	bool isItCracked()
	{

		RALVENIXGameConstants.ShowLog ("isCrackedisCracked-"+type+"-"+eventID+":::::"+(Prime31.P31Prefs.getInt ("isCracked-"+type+"-"+eventID,0) == 0 ? false : true ));
		// Any nonzero stored value counts as unlocked. A missing key defaults to 0, so an event
		// never saved starts locked.
		return Prime31.P31Prefs.getInt ("isCracked-"+type+"-"+eventID,0) == 0 ? false : true ;
	}                        // end of isItCracked

	// function to set user's scores 
	public void setMyScore(float sc)
	{

		// Compares against the in-memory score, which initOthers loaded from storage, so only a
		// higher value is saved. An equal score writes nothing.
		if(score < sc){


			RALVENIXGameConstants.ShowLog ("setMyScore   sc::::Score-"+type+"-"+eventID+"::::"+(int)(sc*10));


			// Saved as whole tenths with truncation. For example, 7.46 becomes (int)74.6 = 74 and
			// reads back as 7.4. The field keeps 7.46 until the next load.
			Prime31.P31Prefs.setInt ("Score-"+type+"-"+eventID,(int)(sc*10));
			score= sc;
		}
	}

	// function to get user's score
	float getMyScore()
	{
		RALVENIXGameConstants.ShowLog ("GetMyScore:::P31prefs: Score-"+type+"-"+eventID+":::"+ Prime31.P31Prefs.getInt ("Score-"+type+"-"+eventID,0)/10f);
		// Dividing by 10f undoes the tenths encoding used by setMyScore, so a missing key gives 0.
		return Prime31.P31Prefs.getInt ("Score-"+ type + "-" + eventID,0)/10f;
	}                       // end of getMyScore

	// function to initialize variable used for events
	void initOthers()
	{

		// Unlock flag and score come from P31Prefs. Item indices come from PlayerPrefs with -1 as
		// the default, so an unset category means no item chosen.
		isCracked = isItCracked ();
		score = getMyScore ();
		Dress = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-dress",-1);
		Top = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-top",-1);
		Pant = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-pant",-1);
		Shoes = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-shoes",-1);
		Bag = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-bag",-1);
		Hair = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-hair",-1);
		Accessory = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-accessory",-1);
		Beach = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-beach",-1);
		Jewellery = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-jewellery",-1);
		Prop = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-prop",-1);

		// Brand keys contain only eventID, not type, so events of different types with the same ID
		// share brand values. A missing brand key reads as an empty string, and hair and prop have
		// no brand field to load.
		Dress_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-dress");
		Top_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-top");
		Pant_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-pant");
		Shoes_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-shoes");
		Bag_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-bag");
		Accessory_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-accessory");
		Beach_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-beach");
		Jewellery_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-jewellery");

	}                             //end of initOthers

	// function to set all values to default
	public void setBackToDefault()
	{
		// Clears all ten item indices to -1. The brand keys below are set to "none" for all ten
		// categories, including hair and prop, which have no fields.
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-dress",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-top",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-pant",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-shoes",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-bag",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-hair",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-accessory",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-beach",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-jewellery",-1);
		PlayerPrefs.SetInt ("Event-"+type+"-"+eventID+"-prop",-1);

		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-dress", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-top", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-pant", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-shoes", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-bag", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-hair", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-accessory", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-beach", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-jewellery", "none");
		PlayerPrefs.SetString ("Event-brandName-" + eventID + "-prop", "none");

		// Re-reads what was just written, so the fields end up as -1 and the brand fields end up
		// as "none".
		Dress = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-dress",-1);
		Top = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-top",-1);
		Pant = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-pant",-1);
		Shoes = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-shoes",-1);
		Bag = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-bag",-1);
		Hair = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-hair",-1);
		Accessory = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-accessory",-1);
		Beach = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-beach",-1);
		Jewellery = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-jewellery",-1);
		Prop = PlayerPrefs.GetInt ("Event-"+type+"-"+eventID+"-prop",-1);

		Dress_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-dress");
		Top_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-top");
		Pant_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-pant");
		Shoes_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-shoes");
		Bag_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-bag");
		Accessory_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-accessory");
		Beach_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-beach");
		Jewellery_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-jewellery");

	}                                 // end of setBackToDefault

	// function to set values 
	public void setValues(Table t)
	{
		// Unpacks the table entry into category, index and brand, then delegates, so both
		// overloads share the same rules.
		MyGame.Category cat = t.getCategory ();
		int ind = t.getIndex ();
		string brandName = t.getBrand ();

		setValues (cat, ind,brandName);

	}                                   // end of setValues

	// function to set values to event 
	public void setValues(MyGame.Category cat,int ind,string brandName)           // start of setValues
	{

		// Hair is never left empty: a request to clear it (-1) picks hair 1 instead.
		if (cat == MyGame.Category.Hair && ind == -1) {
			ind = 1;
		}
		// While items are locked, only the in-memory index changes. Nothing is saved and the brand
		// is ignored, so a new instance loads the last saved outfit again.
		if (InGameScript.instance.isItemLocked == true) {
			if (cat == MyGame.Category.Dress) {
				Dress = ind;
			} else if (cat == MyGame.Category.Top) {
				Top = ind;
			} else if (cat == MyGame.Category.Pant) {
				Pant = ind;
			} else if (cat == MyGame.Category.Bag) {
				Bag = ind;
			} else if (cat == MyGame.Category.Hair) {
				Hair = ind;
			} else if (cat == MyGame.Category.Shoes) {
				Shoes = ind;
			} else if (cat == MyGame.Category.Accessory) {
				Accessory = ind;
			} else if (cat == MyGame.Category.Beach) {
				Beach = ind;
			} else if (cat == MyGame.Category.Jewellery) {
				Jewellery = ind;
			} else if (cat == MyGame.Category.Prop) {
				Prop = ind;
			}
		} else {
			// Otherwise each category is saved first and then read back into its field, so the
			// field matches storage. A category not listed changes nothing.
			if (cat == MyGame.Category.Dress) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-dress", ind);
				Dress = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-dress");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-dress", brandName);
				Dress_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-dress");
			} else if (cat == MyGame.Category.Top) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-top", ind);
				Top = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-top");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-top", brandName);
				Top_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-top");
			} else if (cat == MyGame.Category.Pant) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-pant", ind);
				Pant = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-pant");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-pant", brandName);
				Pant_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-pant");
			} else if (cat == MyGame.Category.Bag) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-bag", ind);
				Bag = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-bag");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-bag", brandName);
				Bag_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-bag");
			} else if (cat == MyGame.Category.Hair) {
				// Hair and prop keep no brand.
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-hair", ind);
				Hair = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-hair");

			} else if (cat == MyGame.Category.Shoes) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-shoes", ind);
				Shoes = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-shoes");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-shoes", brandName);
				Shoes_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-shoes");
			} else if (cat == MyGame.Category.Accessory) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-accessory", ind);
				Accessory = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-accessory");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-accessory", brandName);
				Accessory_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-accessory");
			} else if (cat == MyGame.Category.Beach) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-beach", ind);
				Beach = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-beach");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-beach", brandName);
				Beach_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-beach");
			} else if (cat == MyGame.Category.Jewellery) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-jewellery", ind);
				Jewellery = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-jewellery");
				PlayerPrefs.SetString ("Event-brandName-" + eventID + "-jewellery", brandName);
				Jewellery_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-jewellery");
			} else if (cat == MyGame.Category.Prop) {
				PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-prop", ind);
				Prop = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-prop");
			}
		}
	}                         //end of setValues

	// function to get dress id
	public int getDressIndex(MyGame.Category cat)
	{
		// Returns the in-memory index, which may be an unsaved value set while items were locked.
		// A category not listed gives -1.
		if (cat == MyGame.Category.Dress) {
			return Dress;
		} else if (cat == MyGame.Category.Top) {
			return Top;
		} else if (cat == MyGame.Category.Pant) {
			return Pant;
		} else if (cat == MyGame.Category.Bag) {
			return Bag;
		} else if (cat == MyGame.Category.Hair) {
			return Hair;
		} else if (cat == MyGame.Category.Shoes) {
			return Shoes;
		} else if (cat == MyGame.Category.Accessory) {
			return Accessory;
		} else if (cat == MyGame.Category.Beach) {
			return Beach;
		} else if (cat == MyGame.Category.Jewellery) {
			return Jewellery;
		} else if (cat == MyGame.Category.Prop) {
			return Prop;
		}
		return -1;
	}                     //end of getDressIndex
	// function to get path of model 
	public string getPath(MyGame.Category cat)
	{
		// Maps each category to a folder name. Some names differ from the category: Pant uses
		// "bottom", Beach uses "swim", and Hair is capitalised. For example, Top with index 3
		// gives "top/top_3".
		if (cat == MyGame.Category.Dress) {
			string type = "dress";
			string path = giveImageDir (type, Dress);
			return path;
		} else if (cat == MyGame.Category.Top) {
			string type = "top";
			string path = giveImageDir (type, Top);
			return path;
		} else if (cat == MyGame.Category.Pant) {
			string type = "bottom";
			string path = giveImageDir (type, Pant);
			return path;
		} else if (cat == MyGame.Category.Bag) {
			string type = "bag";
			string path = giveImageDir (type, Bag);
			return path;
		} else if (cat == MyGame.Category.Hair) {
			string type = "Hair";
			string path = giveImageDir (type, Hair);
			return path;
		} else if (cat == MyGame.Category.Shoes) {
			string type = "shoes";
			string path = giveImageDir (type, Shoes);
			return path;
		} else if (cat == MyGame.Category.Accessory) {
			string type = "accessory";
			string path = giveImageDir (type, Accessory);
			return path;
		} else if (cat == MyGame.Category.Beach) {
			string type = "swim";
			string path = giveImageDir (type, Beach);
			return path;
		} else if (cat == MyGame.Category.Jewellery) {
			string type = "jewellery";
			string path = giveImageDir (type, Jewellery);
			return path;
		} else if (cat == MyGame.Category.Prop) {
			string type = "prop";
			string path = giveImageDir (type, Prop);
			return path;
		}
		// Reached only for a category not listed above, so callers must handle null here as well
		// as for an item index of -1.
		return null;
	}                            //end of getPath

	//function to give path of image files of model
	string giveImageDir(string type,int n)
	{


		string path = "Images/";

		path = string.Empty;
		// The result is a relative path of the form "<type>/<type>_<n>", with no folder prefix.
		path += type+ "/";
		path += type +"_"+ n;

		// The path is built first, but index -1 (no item) still returns null instead of
		// "type/type_-1".
		if (n == -1) {
			return null;
		}
		return path;
	}                          // end of giveImageDir

	//variables containing brand name of model
	private string Dress_brand ;
	private string Top_brand ;
	private string Pant_brand ;
	private string Shoes_brand ;
	private string Bag_brand ;
	private string Accessory_brand ;
	private string Beach_brand ;
	private string Jewellery_brand ;

	//variables containing id of items
	private int Dress ;
	private int Top ;
	private int Pant ;
	private int Shoes ;
	private int Bag ;
	private int Hair ;
	private int Accessory ;
	private int Beach ;
	private int Jewellery ;
	private int Prop ;



	// function to get brand name of items
	public string getBrandName(MyGame.Category cat)
	{

		// Refreshes the cached brand fields from storage, but the answer below is read from
		// PlayerPrefs directly, not from those fields.
		PlayerPrefs.GetString ("Event-brandName-" + eventID + "-dress");
		Top_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-top");
		Pant_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-pant");
		Shoes_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-shoes");
		Bag_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-bag");
		Accessory_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-accessory");
		Beach_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-beach");
		Jewellery_brand = PlayerPrefs.GetString ("Event-brandName-" + eventID + "-jewellery");


		// Hair and prop always answer "none" whatever is stored, a missing key gives an empty
		// string, and a category not listed gives null.
		if (cat == MyGame.Category.Dress) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-dress");
		} else if (cat == MyGame.Category.Top) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-top");
		} else if (cat == MyGame.Category.Pant) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-pant");
		} else if (cat == MyGame.Category.Bag) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-bag");
		} else if (cat == MyGame.Category.Hair) {
			return "none";
		} else if (cat == MyGame.Category.Shoes) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-shoes");
		} else if (cat == MyGame.Category.Accessory) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-accessory");
		} else if (cat == MyGame.Category.Beach) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-beach");
		} else if (cat == MyGame.Category.Jewellery) {
			return PlayerPrefs.GetString ("Event-brandName-" + eventID + "-jewellery");
		} else if (cat == MyGame.Category.Prop) {
			return "none";
		}
		return null;
	}              // end of getBrandName
}
