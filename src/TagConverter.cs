//This class receives strings from our TextAsset (Text Glossary) and finds tags to replace.
public class TagConverter {

    public TagConverter() {
    }

    /// <summary>
    /// A null input is returned unchanged as null.
    /// </summary>
    public static string TagConvert(string originaltext) {
        string newstring =originaltext;

        //Find and replace tags in text (Ex: replace [randomname] with a real random name)
		if (originaltext != null) {
			newstring = newstring.Replace ("[randomname]", RandomNameGenerator.Instance.CreateRandomName ());
			newstring = newstring.Replace ("[playername]", GameManager.GameInstance.PlayerName);
			// Both [playername] and [player] are replaced with the player name.
			newstring = newstring.Replace ("[player]", GameManager.GameInstance.PlayerName);
			newstring = newstring.Replace ("[companyname]", GameManager.GameInstance.CompanyProperties.CompanyName);
			// Line breaks are inserted after splitting, so a line from the split can contain
			// several lines.
			newstring = newstring.Replace ("[linebreak]", '\n'.ToString());

		}

        return newstring;
    }


    //This splits a string at each new line into an array of strings
    public static string[] CleanStringsFromNewLineDelimeter(string originalString) {
        //Split the string
        string[] tempString = originalString.Split('\n');

        //Check for tags in each line and replace if present
        for (int i = 0; i < tempString.Length; i++) {
            // Each line is converted separately, so each [randomname] line gets its own name.
            tempString[i] = TagConvert(tempString[i]);
        }
        return tempString;
    }
}
