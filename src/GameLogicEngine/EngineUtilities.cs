/*
 * Shortens large numbers into suffixed strings and loads text asset files as lists of non-empty
 * lines, picking the read path by the running platform. ReadCSV builds the path, hands it to one
 * of two private readers that append into a list passed by ref, then drops the empty entries. The
 * Android reader splits on both line-break characters, so a CRLF file yields empty entries that
 * only that final filter removes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace GameLogicEngine
{
    public class EngineUtilities
    {
        /// <summary>
        /// Keeps at most three significant digits of the rounded integer and appends a suffix
        /// chosen by its digit count, with a comma between the leading digit group and the digits
        /// kept after it.
        /// </summary>
        public static string ConvertToString(double value)
        {
            string result = value.ToString("F0");

            int ValueLenght = result.Length;

            if (ValueLenght <= 3)
                return result;

            int sepcount = ValueLenght % 3;

            // A length divisible by three has no short leading group, so the else branch keeps the
            // first three digits with no comma: 123456 gives "123K".
            if (sepcount > 0)
            {
                // Trace for 1234567: the leading group is 7 % 3 = 1 digit, giving "1,234567", cut
                // to "1,23" and ending as "1,23M"; 1000000 becomes "1,00", trims to "1," and then
                // "1", ending as "1M".
                result = result.Insert(sepcount, ",");
                result = result.Substring(0, 4);
                result = result.TrimEnd('0');
                if (result[result.Length - 1] == ',')
                    result = result.TrimEnd(',');
            }
            else
                result = result.Substring(0, 3);

            // Later checks overwrite earlier ones, so the smallest threshold not below the length
            // wins: a length of 7 passes 9 but not 6 and keeps "M". Lengths above 84 keep the
            // single space.
            string postfix = " ";
            if (ValueLenght <= 84)
                postfix = "gi";
            if (ValueLenght <= 81)
                postfix = "fh";
            if (ValueLenght <= 78)
                postfix = "eg";
            if (ValueLenght <= 75)
                postfix = "df";
            if (ValueLenght <= 72)
                postfix = "ce";
            if (ValueLenght <= 69)
                postfix = "bd";
            if (ValueLenght <= 66)
                postfix = "ac";
            if (ValueLenght <= 63)
                postfix = "hi";
            if (ValueLenght <= 60)
                postfix = "gh";
            if (ValueLenght <= 57)
                postfix = "fg";
            if (ValueLenght <= 54)
                postfix = "ef";
            if (ValueLenght <= 51)
                postfix = "cd";
            if (ValueLenght <= 48)
                postfix = "bc";
            if (ValueLenght <= 45)
                postfix = "ab";
            if (ValueLenght <= 42)
                postfix = "ii";
            if (ValueLenght <= 39)
                postfix = "hh";
            if (ValueLenght <= 36)
                postfix = "gg";
            if (ValueLenght <= 33)
                postfix = "ff";
            if (ValueLenght <= 30)
                postfix = "ee";
            if (ValueLenght <= 27)
                postfix = "dd";
            if (ValueLenght <= 24)
                postfix = "cc";
            if (ValueLenght <= 21)
                postfix = "bb";
            if (ValueLenght <= 18)
                postfix = "aa";
            if (ValueLenght <= 15)
                postfix = "T";
            if (ValueLenght <= 12)
                postfix = "B";
            if (ValueLenght <= 9)
                postfix = "M";
            if (ValueLenght <= 6)
                postfix = "K";
            
            result += postfix;

            return result;
        }

        /// <summary>
        /// Blocks the caller, polling until the request finishes or the counter hits its limit,
        /// then takes whatever text is present. Empty text returns false and leaves the list alone;
        /// otherwise every split piece, empty ones included, is appended, and true means at least
        /// two pieces arrived.
        /// </summary>
        static bool ReadDataOnAndroid(string path_file, ref List<string> data_lines)
        {
            Debug.Log("Try to www read: " + path_file);
            WWW read_operation = new WWW(path_file);
            int Timer = 0;
            int TimerMax = 100000000;
            while (!read_operation.isDone && Timer < TimerMax)
            {
                Timer++;
                float progress = read_operation.progress;
            }
            string all_data = read_operation.text;
            read_operation.Dispose();
            if (all_data == string.Empty)
                return false;
            Debug.Log("Readed file data is: " + all_data);
            string[] data_lines_a = all_data.Split(new char[] { '\n', '\r' });
            foreach (string item in data_lines_a)
                data_lines.Add(item);

            return data_lines.Count >= 2;
        }

        /// <summary>
        /// A missing file logs an error and asks the application to quit, leaving the list
        /// unchanged; otherwise every line is appended in file order.
        /// </summary>
        static void ReadDataOnOther(string path_file, ref List<string> data_lines)
        {
            if (!File.Exists(path_file))
            {
                Debug.LogError("File " + path_file + " is no founded!");
                Application.Quit();
            }
            else
            {
                FileStream Read = new FileStream(path_file, FileMode.Open, FileAccess.Read);
                StreamReader ReadResource = new StreamReader(Read);

                while (!ReadResource.EndOfStream)
                {
                    data_lines.Add(ReadResource.ReadLine()); // Дабавляем строку из файла к общему списку
                }
                ReadResource.Close();
                Read.Close();
            }
        }

        /// <summary>
        /// Android reads from inside the packaged archive through a jar URL; iOS reads from the Raw
        /// folder; everything else, macOS too, reads from StreamingAssets. Only non-empty lines are
        /// returned.
        /// </summary>
        public static List<string> ReadCSV(string filename)
        {
            List<string> Lines = new List<string>();
            string fullpath;

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    fullpath = "jar:file://" + Application.dataPath + "!/assets/" + filename;
                    // A false result only skips the log; any lines already appended, even a single
                    // one, still go through the filter below and are returned.
                    if (ReadDataOnAndroid(fullpath, ref Lines))
                        Debug.Log("Read of " + fullpath + " was succesfull. Readed " + Lines.Count + " data lines");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    fullpath = Application.dataPath + "/Raw/" + filename;
                    ReadDataOnOther(fullpath, ref Lines);
                    break;
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                default:
                    fullpath = System.IO.Path.Combine(Application.streamingAssetsPath, filename);
                    ReadDataOnOther(fullpath, ref Lines);
                    break;
            }

            // Removes the empty entries left by the Android split and by blank lines, so callers
            // see only lines with content.
            List<string> NonEmptyStrings = new List<string>();

            foreach (string item in Lines)
            {
                if (item != String.Empty)
                {
                    NonEmptyStrings.Add(item);
                }
            }

            return NonEmptyStrings;
        }
    }
}
