/*
 * Loads comma-separated tables, from a file path or a TextAsset, into rows of column-name-to-cell
 * dictionaries, taking column names from the first line. Cells are wrapped in Csv.String, whose
 * implicit conversions let callers assign a cell straight to a string, int, float, Date or integer
 * list field. Read then finds a row by the integer value of its ID column.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// csvに格納したデータを扱うクラス
/// </summary>
[System.Serializable]
public class Csv
{
    /// <summary>
    /// 要素数
    /// </summary>
    public int Length { get { return row.Count; } }

    /// <summary>
    /// 要素粒度の型
    /// </summary>
    [System.Serializable]
    public class String
    {
        public string data;
        public String(string data) { this.data = data; }
        public static implicit operator string(String self)
        {
            if (self.data == null) return "";
            return self.data;
        }

        public static implicit operator String(string data)
        {
            return new String(data);
        }

        public static implicit operator int(String self)
        {
            // A failed parse leaves i at 0, so empty or non-numeric cells read as 0.
            int.TryParse(self, out int i);
            return i;
        }

        public static implicit operator float(String self)
        {
            float.TryParse(self, out float i);
            return i;
        }

        public static implicit operator Date(String self)
        {
            int.TryParse(self, out int i);
            return new Date(0, i);
        }

        public static implicit operator List<int>(String self)
        {
            // Lists are stored as pipe-separated ids with a trailing separator, so "3|5|" splits
            // into "3", "5" and "" and yields 3, 5, 0.
            string[] strings = ((string)self).Split('|');
            List<int> l = new List<int>();
            foreach (string i in strings)
            {
                int.TryParse(i, out int j);
                l.Add(j);
            }
            return l;
        }

        public static implicit operator String(List<int> list)
        {
            string result = "";
            foreach (int i in list)
            {
                // Each id is followed by "|", e.g. [3, 5] becomes "3|5|", the same form Add
                // appends.
                result += i + "|";
            }
            return new String(result);
        }

        /// <summary>
        /// Lets foreach iterate a cell directly as its parsed integer list.
        /// </summary>
        public IEnumerator<int> GetEnumerator()
        {
            return ((List<int>)this).GetEnumerator();
        }

        public void Add(int id)
        {
            data += id + "|";
        }

        public static implicit operator LinkedList<int>(String self)
        {
            string[] strings = ((string)self).Split('|');
            LinkedList<int> l = new LinkedList<int>();
            foreach (string i in strings)
            {
                int.TryParse(i, out int j);
                l.AddLast(j);
            }
            return l;
        }

    }

    /// <summary>
    /// 表格
    /// </summary>
    public List<Dictionary<string, String>> row;

    /// <summary>
    /// ストリーミングしてデータ取得する場合
    /// </summary>
    public Csv(string path)
    {
        this.row = new List<Dictionary<string, String>>();

        string[] lines = File.ReadAllLines(path, Encoding.UTF8);

        // 1行目に要素名が書かれている前提
        string[] header = lines[0].Split(',');
        // Each following line becomes one row, with cell j keyed by header column j.
        for (int i = 1; i < lines.Length; i++)
        {
            this.row.Add(new Dictionary<string, String>());
            string[] text = lines[i].Split(',');

            for (int j = 0; j < text.Length; j++)
            {
                // A line with fewer than three fields adds nothing, leaving an empty dictionary in
                // the row list, so row index i - 1 still matches line i.
                if (text.Length < 3)
                {
                    break;
                }
                this.row[i - 1].Add(header[j], text[j]);
            }
        }
    }

    /// <summary>
    /// TextAssetのデータを読み込む場合
    /// </summary>
    public Csv(TextAsset asset)
    {
        this.row = new List<Dictionary<string, String>>();

        if (asset == null)
        {
            Debug.LogError("读取文件失败");
        }

        // Only "\r\n" separates lines here, and empty entries are dropped, so blank lines never
        // become rows.
        string[] lines = asset.text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);


        // 1行目に要素名が書かれている前提
        string[] header = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            this.row.Add(new Dictionary<string, String>());
            string[] text = lines[i].Split(',');

            for (int j = 0; j < text.Length; j++)
            {
                if (text.Length < 3)
                {
                    break;
                }
                this.row[i - 1].Add(header[j], text[j]);
            }
        }
    }

    /// <summary>
    /// 指定した行のセルの値を取得
    /// </summary>
    public Dictionary<string, String> Read(int ID)
    {
        foreach (Dictionary<string, String> data in row)
        {
            // Compares the ID cell converted to int; the first matching row wins and null means no
            // match.
            if ((int)data["ID"] == ID)
            {
                return data;
            }
        }
        return null;
    }

}
