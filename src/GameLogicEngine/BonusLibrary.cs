/*
 * Loads bonus offers from a semicolon-separated config file, one offer per row after a header,
 * from a location that depends on the platform. BonusLibrary keeps the offers still for sale, the
 * ids already sold and a copy sorted by price that CalcPrice reads. BuyBonus moves an offer from
 * for-sale to sold. Save writes the sold ids. Load replays those purchases and applies each bonus
 * to the player. ReadBonusesConfig must run before Load, since Load matches saved ids against the
 * offers it read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameLogicEngine
{
    [Serializable]
    public class BonusData:IComparable
    {
        public int id;
        public ActorBonuses.BonusTypes type;
        public double size;
        public int lenth;
        public double Price;

        public BonusData()
        {

        }

        /// <summary>
        /// Columns are id;type;size;length;price. A parse error or an unknown type makes it return
        /// false and is reported to Crashlytics.
        /// </summary>
        public bool Build(string csv_row)
        {
            bool done = true;
            try
            {
                string[] row = csv_row.Split(';');
                id = Convert.ToInt32(row[0]);
                size = Convert.ToDouble(row[2]);
                lenth = Convert.ToInt32(row[3]);
                Price = Convert.ToDouble(row[4]);

                switch (row[1])
                {
                    case "GOLD":
                        type = ActorBonuses.BonusTypes.MoneyBonus;
                        break;
                    case "ATTACK":
                        type = ActorBonuses.BonusTypes.DamageBonus;
                        break;
                    case "DEFENCE":
                        type = ActorBonuses.BonusTypes.DefenceBonus;
                        break;
                    case "ABILITY":
                        type = ActorBonuses.BonusTypes.AbilityBonus;
                        break;
                    case "TOKEN":
                        type = ActorBonuses.BonusTypes.TokenBonus;
                        break;
                    case "RAGE":
                        type = ActorBonuses.BonusTypes.BattleMadness;
                        break;
                    case "GOLD_OFFLINE":
                        type = ActorBonuses.BonusTypes.MoneyOffline;
                        break;
                    default:
                        Debug.LogError("Неизвестный тип бонуса: " + row[1] + ". ID: " + row[0]);
                        // Thrown so an unknown type goes through the same catch path as a parse
                        // error.
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("BonusData", "Can't read bonus data", ex.StackTrace);
                done = false;
            }
            return done;
        }

        public int CompareTo(object obj)
        {
            // Orders by price, lowest first; the difference is cut to an int, so prices less than
            // 1 apart such as 2.5 and 2.1 count as equal.
            return (int)(this.Price - (obj as BonusData).Price);
        }
    }


    public class BonusLibrary
    {
        public List<BonusData> BonusesForSale = new List<BonusData>();
        HashSet<int> BonusesSaled = new HashSet<int>();
        List<BonusData> TmpBonuses = new List<BonusData>(500);
        List<double> Prices = new List<double>(6);

        public BonusLibrary(List<BonusData> bonuses)
        {
            // The given list is used as is and filled or cleared by later calls; TmpBonuses is a
            // separate list holding the same objects.
            BonusesForSale = bonuses;
            foreach (var b in BonusesForSale)
            {
                TmpBonuses.Add(b);
            }
            TmpBonuses.Sort();
        }

        bool ReadDataOnAndroid(string path_file, ref List<string> data_lines)
        {
            // Packaged Android assets sit behind a jar URL, so they are read through WWW instead
            // of File.
            WWW reader = new WWW(path_file);

            int wait_steps = 0;
            // Busy-waits for at most 100,000,000 loop steps; if the request has not finished by
            // then, the text read next may be empty and the method returns false.
            while (!reader.isDone && wait_steps < 100000000)
            {
                wait_steps++;
            }

            string data = reader.text;
            reader.Dispose();

            if (data == string.Empty)
            {
                return false;
            }

            // Splitting on both characters turns CRLF line ends into extra empty entries, which
            // ReadBonusesConfig drops.
            string[] lines = data.Split('\n', '\r');

            foreach (var s in lines)
            {
                data_lines.Add(s);
            }

            // A header plus at least one data line is needed.
            if (data_lines.Count < 2)
                return false;

            return true;
        }

        void ReadDataOnOther(string path_file, ref List<string> data_lines)
        {
            if (!File.Exists(path_file))
            {
                // A missing config file ends the application.
                Application.Quit();
                return;
            }

            FileStream fs = new FileStream(path_file, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs);
            while (!reader.EndOfStream)
            {
                data_lines.Add(reader.ReadLine());
            }
            reader.Close();
            fs.Close();
        }

        public bool ReadBonusesConfig(string filename)
        {
            bool done = true;
            // Both collections are emptied first, so a failed read leaves nothing for sale and
            // forgets the sold ids.
            BonusesForSale.Clear();
            BonusesSaled.Clear();
            try
            {
                BonusData[] BonusesRead;
                List<string> data_lines = new List<string>();
                string path_file;

                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        // URL into the assets folder packed inside the application archive.
                        path_file = "jar:file://" + Application.dataPath + "!/assets/" + filename;
                        if (ReadDataOnAndroid(path_file, ref data_lines))
                        {
                            Debug.Log("Read of " + path_file + " was succesfull. Readed " + data_lines.Count + " data lines");
                        }

                        break;
                    case RuntimePlatform.IPhonePlayer:
                        path_file = Application.dataPath + "/Raw/" + filename;
                        ReadDataOnOther(path_file, ref data_lines);
                        break;
                    case RuntimePlatform.OSXEditor:
                    case RuntimePlatform.OSXPlayer:
                    default:
                        path_file = Path.Combine(Application.streamingAssetsPath, filename);
                        ReadDataOnOther(path_file, ref data_lines);
                        break;
                }

                if (data_lines.Count >= 2) // если данные успешно прочитаны и в концентрической таблице больше 2х строк - парсируем
                {
                    List<string> data_lines_without_empty_lines = new List<string>();

                    foreach (var str in data_lines)
                        if (str != String.Empty)
                            data_lines_without_empty_lines.Add(str);

                    BonusesRead = new BonusData[data_lines_without_empty_lines.Count - 1]; //-1 под заголовки

                    for (int i = 1; i < data_lines_without_empty_lines.Count; i++)
                    {
                        BonusData rd = new BonusData();
                        // Row i of the file goes to slot i - 1, because row 0 is the header.
                        if (rd.Build(data_lines_without_empty_lines[i]))
                            BonusesRead[i - 1] = rd;
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                    // After a failed row, the slots from that row on stay null and are left out.
                    for (int i = 0; i < BonusesRead.Length; ++i)
                    {
                        if (BonusesRead[i] != null)
                            BonusesForSale.Add(BonusesRead[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                done = false;
                Fabric.Crashlytics.Crashlytics.RecordCustomException("Bonus library", "ReadBonusConfig", ex.StackTrace);
            }

            // The sorted copy is rebuilt even when reading failed, so CalcPrice never works from
            // stale offers.
            TmpBonuses.Clear();
            TmpBonuses.AddRange(BonusesForSale);
            TmpBonuses.Sort();

            if (BonusesForSale.Count > 0)
            {
                Debug.Log("Bonus config is read correctly");
            }
            else
            {
                Debug.LogError("Bonus config is read incorrectly");
                // With no offers read, the application is closed.
                Application.Quit();
            }

            return done;
        }

        public void BuyBonus(BonusData bonus)
        {
            BonusesSaled.Add(bonus.id);
            BonusesForSale.Remove(bonus);
            TmpBonuses.Remove(bonus);
        }

        public void Save(ref SaveDesc save)
        {
            foreach (var i in BonusesSaled)
                save.BonusesSaled.Add(i);
        }

        public double CalcPrice(int count)
        {
            // Fewer than six offers left makes the price 0.
            if (BonusesForSale.Count < 6)
                return 0;

            Prices.Clear();
            double res = 0.0;

            // TmpBonuses is sorted by price, so these are the six cheapest offers.
            for(int i = 0; i < 6; ++i)
                Prices.Add(TmpBonuses[i].Price);

            Prices.Sort(delegate(double x, double y)
            {
                // The difference is scaled by 1000 before the cast so prices as close as 0.001
                // still sort correctly.
                return (int)((x - y) * 1000.0);
            });

            // Example: prices 1, 2, 3, 4, 5 and 20 give 2 * 5 = 10 < 20, so res = 20 * 1.1 / 5 =
            // 4.4; count 3 then gives round(13.2) = 13, times 1.1 = 14.3. Prices 1 to 6 give no
            // discount, res = 2.2, and count 1 gives 2.
            bool has_discount = Prices[1] * 5.0 < Prices[5];
			if (has_discount)
			{
				res = Prices[5] * 1.1;
				res /= 5.0;
			}
			else
			{
				res = Prices[1] * 1.1;
			}
			return Math.Round(res * count) * (count > 1 ? 1.1 : 1.0);
		}

        public void Load(SaveDesc save, PlayerActor player)
        {
            // Matches are gathered first because BuyBonus removes from BonusesForSale, which
            // cannot change while it is being enumerated.
            List<BonusData> tmp = new List<BonusData>();

            foreach(var i in save.BonusesSaled)
            {
                foreach (var j in BonusesForSale)
                {
                    // Saved ids with no matching offer are skipped.
                    if (j.id != i)
                        continue;
                    tmp.Add(j);
                    break;
                }
            }

            foreach(var i in tmp)
            {
                BuyBonus(i);
                // Each restored purchase is applied to the player again with its type and size.
                player.AddActorBonus(i.type, i.size);
            }
        }
    }
}
