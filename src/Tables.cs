using System.Collections;
using System.Collections.Generic;
using SQLite4Unity3d;
using SQLite;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// Contains the base class declaration

public class Table {
	private string thumbNailPath;
	private string imagePath;
	private MyGame.Category cat;
	private int index;

    public Table() {
    }
    public Table(string lab) {
		this.label = lab;
	}
    /// <summary>
    /// Copies the in-memory fields too, so a copy made after setPaths needs no second call.
    /// </summary>
    public Table(Table old) {
		this.label=old.label;
		this.lockState=old.lockState;
		this.score=old.score;
		this.colorOptions=old.colorOptions;
		this.frameNum=old.frameNum;
		this.itemType=old.itemType;
		this.category=old.category;
		this.scoreMap=old.scoreMap;
        this.thumbNailPath = old.thumbNailPath;
        this.imagePath = old.imagePath;
        this.cat = old.cat;
        this.index = old.index;
        this.IsBranded=old.IsBranded;
        this.BrandName = old.BrandName;
	}

	[PrimaryKey]
	public string label { get; set; } // eg partyDress_1
    public string lockState { get; set; } // can be unlocked,locked,gameMap,newlyUnlocked
    public int score { get; set; } // here score can also be used to limit number of play of an item
    public int colorOptions { get; set; }
    public int frameNum { get; set; } // frame/iteration number we currently on
    public string itemType { get; set; } // can be sampleclothes or wardrobeclothes or newlyunlockedclothes
    public string category { get; set; } // is of type mygame category , this field is given string value as sqlite cant store enum
    public string scoreMap { get; set; } // is of type scoredetails , its a string version of that

    public string IsBranded { get; set; } // is branded item or not
    public string BrandName { get; set; }




    public string getThumbnailPath () {
		return this.thumbNailPath;
	}
	public string getImagePath () {
		return this.imagePath;
	}

    public MyGame.Category getCategory() {
        return this.cat;
    }
    public int getIndex () {
		return this.index;
	}

    public string  getBrand()
    {
        return this.BrandName;
    }
	/// <summary>
	/// The label must hold at least one '_' followed by an integer, or Split indexing throws
	/// IndexOutOfRangeException and int.Parse throws FormatException. Only the first two segments
	/// are read, so "dress_2_x" gives index 2.
	/// </summary>
	public void setPaths () { // As the filenames are in format catname_categoryIndex format this function is used to retrieve paths
		string[] subStr= label.Split('_'); // split name at _
		string catType=subStr[0]; 		 //gives category name
		// The index is stored even when the prefix below matches no branch. In that case the
		// category stays at its default and both paths stay null.
		int catIndex=int.Parse(subStr[1]); // gives index of that item in the category array , eg partyDress_2 means this belongs to party dress category and 2nd item in array
		this.index = catIndex;
		if(catType.Equals("dress")){
			this.cat=MyGame.Category.Dress;
			string myType="dress";
			this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex); 
		}
		else if(catType.Equals("top")){
			this.cat=MyGame.Category.Top;
		string myType="top";
			this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex); 
		}
		else if(catType.Equals("bottom")){
			this.cat=MyGame.Category.Pant;
            string myType = "bottom";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		} 
		else if(catType.Equals("bag")){
			this.cat=MyGame.Category.Bag;
            string myType = "bag";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		}
		else if(catType.Equals("hair")){
			this.cat=MyGame.Category.Hair;
			string myType="hair";
			this.thumbNailPath = giveThumbnailDir(myType,catIndex); 				this.imagePath= giveImageDir("Hair",catIndex);
		}
		else if(catType.Equals("shoes")){
			this.cat=MyGame.Category.Shoes;
            string myType = "shoes";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		}
		else if(catType.Equals("accessory")){
			this.cat=MyGame.Category.Accessory;
            string myType = "accessory";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);	
		}
		else if(catType.Equals("swim")){
			this.cat=MyGame.Category.Beach;
            string myType = "swim";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		}
		else if(catType.Equals("jewellery")){
			this.cat=MyGame.Category.Jewellery;
            string myType = "jewellery";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		}
		else if(catType.Equals("prop")){
			this.cat=MyGame.Category.Prop;
            string myType = "prop";
            this.thumbNailPath = giveThumbnailDir(myType,catIndex); 
			this.imagePath= giveImageDir(myType,catIndex);
		}

	}

	/// <summary>
	/// Example: ("top", 3) gives "top_thumb/top_thumb_3". The path is relative and has no file
	/// extension.
	/// </summary>
	private  string giveThumbnailDir (string type, int n) {
		string p="Images/"; 
		p=string.Empty;
		p=p+type+"_thumb/";
		string num=string.Empty;
		num=string.Empty+n;
		p =p+type+"_thumb_"+num;
		return p;
	}

	/// <summary>
	/// Example: ("top", 3) gives "top/top_3".
	/// </summary>
	private string giveImageDir (string type,int n) {
		string p="Images/"; 
		p=string.Empty;
		p=p+type+"/"; // path where image is stored
		p =p+type+"_"+n;
		return p;
	}

}

/// Different variants of table are as following

public class DressTable : Table {
    public DressTable() {
    }
}
public class TopTable : Table {
    public TopTable() {
    }
}
public class PantTable : Table {
    public PantTable() {
    }

}
public class ShoeTable : Table {
    public ShoeTable() {
    }
}
public class BagTable : Table {
    public BagTable() {
    }
}

public class HairTable : Table {
    public HairTable() {
    }

}
public class AccTable : Table {
    public AccTable() {
    }

}
public class BeachTable : Table {
    public BeachTable() {
    }
}
public class JewelleryTable : Table {
    public JewelleryTable() {
    }
}
public class PropTable : Table {
    public PropTable() {
    }
}

public class OfflineContest {
    public OfflineContest() {
    }

    public int id { get; set; }

    [PrimaryKey]
	public string eventId {get;set;}
	public string satus {get;set;}
	public int output {get;set;}
	public int itemId {get;set;}
	public int timeStamp {get;set;}
	public string score {get;set;}
	public string itemType {get;set;}
}




public static class TableUtilities {
    /// <summary>
    /// Every T must be a Table or a subclass, or the cast through object throws
    /// InvalidCastException. The returned list holds the same objects, and setPaths and lockState
    /// are changed on them in place. cat filters only in shop mode.
    /// </summary>
    public static List<Table> getTable<T>(IEnumerable<T> myT, MyGame.SubCategory cat, bool isShop) {
        List<Table> newList = new List<Table>();
        string str = cat.ToString();
        foreach (var item in myT) {
            var myObj = (Table)(object)item; // birthday_4

            if (isShop) {

                // Shop lists items of the requested category that are neither coin-unlocked nor
                // marked 1 in PlayerPrefs. A missing key counts as 0.
                bool isUnlockedByCoin = UserPrefs.isItemUnlockedByCoin(myObj.scoreMap.ToString());




                int sum = PlayerPrefs.HasKey(myObj.scoreMap.ToString()) ? PlayerPrefs.GetInt(myObj.scoreMap.ToString()) : 0;
                if (myObj.category.Equals(str) && (!isUnlockedByCoin) && (sum == 0)) {
                    myObj.setPaths(); // must be done as soon as you creat a new item
                    newList.Add(myObj);

                    // The item id is the last '_' segment of the thumbnail path, e.g.
                    // "dress_thumb/dress_thumb_7" gives 7. A label prefix that setPaths does not
                    // know leaves the path null, and this line then throws.
                    var parts = myObj.getThumbnailPath ().Split ('_');
                    var itemId = int.Parse (parts [parts.Length - 1]);
                    var assetFilePath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;

                    // This flag is rewritten for every matching item and ends with the folder
                    // state at the last match.
                    bool doesExist = System.IO.Directory.Exists (assetFilePath);
                    if (!doesExist) {
                        AssetDownloadHelper.assetsDownloaded= false;
                    } else {
                        AssetDownloadHelper.assetsDownloaded= true;
                    }

                    string bytesFilePath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/" + myObj.getThumbnailPath() + ".png.bytes";
                    // An item is dropped only when both hold: its downloaded "<thumbnail
                    // path>.png.bytes" file is absent and its id is above availableItem.
                    if(!System.IO.File.Exists(bytesFilePath) && itemId > InGameScript.availableItem) {
                        newList.Remove (myObj);
                    }


                }
            } else {
                // When the Hair side canvas is selected, every item is listed regardless of lock
                // state.
                if(GameDatas.instance.sideCanvasSelected.getCategory().ToString() == "Hair") {
                    myObj.setPaths();// must be done as soon as you creat a new item
                    newList.Add(myObj);
                }else {
                    bool isUnlockedByCoin = UserPrefs.isItemUnlockedByCoin(myObj.scoreMap.ToString());

                    int sum = PlayerPrefs.HasKey(myObj.scoreMap.ToString()) ? PlayerPrefs.GetInt(myObj.scoreMap.ToString()) : 0;
                    bool isUnLocked = (isUnlockedByCoin) || (sum == 1); // checking if current item is unlocked by some method(watching video or playing games etc) , or coin
                    if (isUnLocked) {
                        // if unlocked is string before , because locked are also teh same type , and we dont want to unlock the newly unlocked item
                        if (myObj.lockState == "locked") {
                            // Only "locked" is promoted. Other states such as "newlyUnlocked" are
                            // kept. The change is not written back to the database.
                            myObj.lockState = "unlocked";
                        }
                        myObj.setPaths(); // must be done as soon as you creat a new item
                        newList.Add(myObj);
                    }
                }
            }
        }

        return newList;
    }

    /// <summary>
    /// Needs setPaths to have been called, since getCategory reads the field it sets. The cast
    /// throws InvalidCastException if the runtime type does not match the category. Returns null
    /// for any category not listed.
    /// </summary>
    public static object getOriginalTable(Table t) {
        if (t.getCategory().Equals(MyGame.Category.Accessory)) {
            return (AccTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Bag)) {
            return (BagTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Beach)) {
            return (BeachTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Dress)) {
            return (DressTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Hair)) {
            return (HairTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Jewellery)) {
            return (JewelleryTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Pant)) {
            return (PantTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Shoes)) {
            return (ShoeTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Top)) {
            return (TopTable)t;
        } else if (t.getCategory().Equals(MyGame.Category.Prop)) {
            return (PropTable)t;
        }
        return null;
    }



}
