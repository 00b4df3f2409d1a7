/*
 * Stores int, bool and string arrays in PlayerPrefs as one key per element plus a count key, so an
 * array saved under a name can be read back in a later session. The Add and Remove helpers read
 * the whole array with a Get method, build a new array one element longer or shorter, and write it
 * all back with the matching Set method. Bools are kept as the ints 1 and 0.
 */
using UnityEngine;

public class DataBase : MonoBehaviour {

    public static void AddValueToStringArray(string name, string Value)
    {
        string[] result = DataBase.GetStringArray(name);
        string[] newStringArray = new string[result.Length + 1];
        for (int i = 0; i < result.Length; i++)
        {
            newStringArray[i] = result[i];
        }
        newStringArray[newStringArray.Length - 1] = Value;
        DataBase.SetStringArray(newStringArray, name);
    }

    public static void AddValueToIntArray(string name, int Value) {
        int[] result = DataBase.GetIntArray(name);
        int[] newIntArray = new int[result.Length + 1];
        for (int i = 0; i<result.Length; i++) {
            newIntArray[i] = result[i];
        }
        newIntArray[newIntArray.Length - 1] = Value;
        DataBase.SetIntArray(newIntArray, name);
    }

    public static void SetIntArray(int[] arr, string name)
    {
        // Keys are the name followed by "length" for the count and by the decimal index for each
        // element; for name "Prev" and three items these are Prevlength, Prev0, Prev1 and Prev2.
        PlayerPrefs.SetInt(name + "length", arr.Length);
        for (int i = 0; i < arr.Length; i++) {
            PlayerPrefs.SetInt(name + ""+i.ToString(), arr[i]);
        }
    }

    public static void SetBoolArray(bool[] arr, string name) {
        PlayerPrefs.SetInt(name + "length", arr.Length);
        for (int i = 0; i < arr.Length; i++) {
            if (arr[i] == true) {
                PlayerPrefs.SetInt(name + "" + i.ToString(), 1);
            }
            else {
                PlayerPrefs.SetInt(name + "" + i.ToString(), 0);
            }
        }
    }

    public static void SetStringArray(string[] arr, string name) {
        PlayerPrefs.SetInt(name + "length", arr.Length);
        for (int i = 0; i < arr.Length; i++) {
            PlayerPrefs.SetString(name + "" + i.ToString(), arr[i]);
        }
    }

    public static int[] GetIntArray(string name)
    {
        // A name never saved has no count key, so PlayerPrefs returns its default of 0 and an
        // empty array comes back.
        int length = PlayerPrefs.GetInt(name + "length");
        int[] result = new int[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = PlayerPrefs.GetInt(name + ""+i.ToString());
        }
        return result;
    }

    public static bool[] GetBoolArray(string name)
    {
        int length = PlayerPrefs.GetInt(name + "length");
        bool[] result = new bool[length];
        for (int i = 0; i < length; i++)
        {
            // Only a stored 1 reads as true; any other value, including a missing key's 0, gives
            // false.
            if(PlayerPrefs.GetInt(name + "" + i.ToString()) == 1)
                result[i] = true;
            else
                result[i] = false;
        }
        return result;
    }

    public static string[] GetStringArray(string name)
    {
        int length = PlayerPrefs.GetInt(name + "length");
        string[] result = new string[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = PlayerPrefs.GetString(name + ""+i.ToString());
        }
        return result;
    }

    public static void RemoveOneElemenStringArray(string ArrayName, int id) {
        string[] LastArray = DataBase.GetStringArray(ArrayName);
        // The stored array must be non-empty and id a valid index: the copy skips exactly one
        // element, so with an id out of range every element is copied and the write past the end
        // of NewArray throws.
        string[] NewArray = new string[LastArray.Length - 1];

        int s = 0;
        for (int i = 0; i < LastArray.Length; i++) {
            if (i != id)
            {
                NewArray[s] = LastArray[i];
                s++;
            }
        }
        DataBase.SetStringArray(NewArray, ArrayName);
    }

    public static void RemoveOneElemenIntArray(string ArrayName, int id)
    {
        int[] LastArray = DataBase.GetIntArray(ArrayName);
        int[] NewArray = new int[LastArray.Length - 1];

        int s = 0;
        for (int i = 0; i < LastArray.Length; i++)
        {
            if (i != id)
            {
                NewArray[s] = LastArray[i];
                s++;
            }
        }
        DataBase.SetIntArray(NewArray, ArrayName);
    }

    public static void RemovArray(string name) {
        // Deletes each element key from index 0 up to the stored count minus one.
        int length = PlayerPrefs.GetInt(name + "length");
        for (int i = 0; i < length; i++) {
            PlayerPrefs.DeleteKey(name + "" + i.ToString());
        }
    }
}
