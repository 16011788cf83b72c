/*
 * Static helpers: logging the call stack and a transform's hierarchy path, reading and writing
 * UTF-8 text and JsonUtility JSON in Application.persistentDataPath, picking a random enum value,
 * and converting between DateTime and millisecond timestamps. The persistent loaders check
 * FileExistInPersistent first and leave the ref argument untouched when the file is absent, so
 * callers keep their defaults. List saving writes a hand-built JSON array, which
 * LoadListFromPersistent splits back into single objects.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using StackTrace = System.Diagnostics.StackTrace;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

public class Util
{
    /// <summary>
    /// 打印当前方法
    /// </summary>
    public static void PrintStack(Transform transform = null)
    {
        // The path is logged first so it comes before the stack trace in the console.
        if (transform != null)
        {
            PrintPath(transform);
        }
        // 打印调用当前方法的位置
        // 获取堆栈信息
        var st = new StackTrace();
        // 获取调用当前方法处的堆栈信息
        var callInfo = st.ToString();
        // 打印调用位置的堆栈信息
        Debug.Log("Stack Info:" + callInfo);
    }

    /// <summary>
    /// Prepends each ancestor's name while walking up, so a Button under Panel under Canvas yields
    /// "Canvas/Panel/Button".
    /// </summary>
    public static void PrintPath(Transform transform)
    {
        var currentParent = transform;
        var path = transform.name;
        while (currentParent.parent != null)
        {
            currentParent = currentParent.parent;
            path = currentParent.name + "/" + path;
        }
        Debug.Log($"{transform.name}的完整路径为：{path}");
    }


    #region 文件存储和读取

    public static bool FileExistInPersistent(string fileName)
    {
        // A null or empty name, or a missing persistent folder, counts as absent without listing
        // files.
        if (string.IsNullOrEmpty(fileName) || !Directory.Exists(Application.persistentDataPath))
        {
            return false;
        }

        var fileNames = Directory.GetFiles(Application.persistentDataPath);
        if (fileNames.Length == 0)
        {
            return false;
        }

        // Only files directly in the folder are listed, and names compare case-sensitively, so
        // "Save.json" does not match "save.json".
        for (var i = 0; i < fileNames.Length; i++)
        {
            if (Path.GetFileName(fileNames[i]).Equals(fileName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// FileMode.Create truncates an existing file, so the new JSON replaces old content instead of
    /// being appended.
    /// </summary>
    public static void SaveFileToPersistent<T>(string fileName,T obj)
    {
        //将信息存储到Persistent文件夹下的fileName中 FileMode.Create 没有则创建
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName), FileMode.Create, FileAccess.ReadWrite))
        {
            //将一个对象转成json,再将这个json转成byte数组
            var json = UnityEngine.JsonUtility.ToJson(obj);
            var bytes = Encoding.UTF8.GetBytes(json);
            //写入到fileName
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// The array overload copies into a List and reuses the list writer.
    /// </summary>
    public static void SaveListToPersistent<T>(string fileName, T[] objList)
    {
        SaveListToPersistent(fileName, new List<T>(objList));
    }

    public static void SaveListToPersistent<T>(string fileName, List<T> objList)
    {
        //将信息存储到Persistent文件夹下的fileName中 FileMode.Create 没有则创建
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName), FileMode.Create, FileAccess.ReadWrite))
        {
            // JsonUtility does not serialise a top-level array, so each element is serialised
            // alone and joined. Two items give "[{...},{...}]", and none gives "[]".
            StringBuilder jsonSb = new StringBuilder();
            jsonSb.Append("[");
            for (var i=0;i< objList.Count; i++)
            {
                //将一个对象转成json,再将这个json转成byte数组
                var json = UnityEngine.JsonUtility.ToJson(objList[i]);
                jsonSb.Append(json);
                // Writes a comma only between elements, never after the last one.
                if (i < objList.Count-1)
                {
                    jsonSb.Append(",");
                }
            }
            jsonSb.Append("]"); 
            var bytes = Encoding.UTF8.GetBytes(jsonSb.ToString());
            //写入到fileName
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    public static void SaveStringToPersistent(string fileName, string str)
    {
        //将信息存储到Persistent文件夹下的fileName中 FileMode.Create 没有则创建
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName), FileMode.Create, FileAccess.ReadWrite))
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            //写入到fileName
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    public static void SaveFile(string fileAbsolutlyPath,string data)
    {
        // Null becomes an empty string, so the call writes a zero-length file instead of failing
        // in GetBytes.
        if (string.IsNullOrEmpty(data))
        {
            data = "";
        }
        //FileMode.Create 没有则创建
        using (FileStream fs = new FileStream(fileAbsolutlyPath, FileMode.Create, FileAccess.ReadWrite))
        {
            var bytes = Encoding.UTF8.GetBytes(data);
            //写入到fileName
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    public static void LoadFileFromPersistent<T>(string fileName,ref T loadFile)
    {
        // A missing file returns early, leaving loadFile as the caller passed it.
        if (FileExistInPersistent(fileName) == false)
        {
            return;
        }
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName),FileMode.Open,FileAccess.Read))
        {
            var bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            var jsonObj = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            loadFile = UnityEngine.JsonUtility.FromJson<T>(jsonObj);
        }
    }

    public static void LoadListFromPersistent<T>(string fileName,ref List<T> objList)
    {
        if (FileExistInPersistent(fileName) == false)
        {
            return;
        }
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName), FileMode.Open, FileAccess.Read))
        {
            var bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            var jsonArray = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            // A file that starts with '{' and ends with '}' is read as a single object and wrapped
            // in a one-item list.
            if (jsonArray.ToCharArray()[0] == '{' && jsonArray.ToCharArray()[jsonArray.Length - 1] == '}')
            {
                objList = new List<T>(new[] { UnityEngine.JsonUtility.FromJson<T>(jsonArray) });
                return;
            }

            //手动解析{}对应的字符串数组
            var signArr = jsonArray.ToCharArray();
            //{}配对的统计器
            var pairCount = 0;
            //根据{}位置切分的切分集合   索引0对应的为第一个【】括号的位置
            var splitList = new List<int>(new int[1]);
            // Tracks brace depth. Each '}' that brings depth back to 0, unless it is the last
            // character, records the index after it. For "[{a},{b}]" the split list becomes [0, 4,
            // 8].
            for (int i = 0; i < signArr.Length; i++)
            {
                var temp = signArr[i];
                if (temp == '{')
                {
                    pairCount += 1;
                }
                else if (temp == '}')
                {
                    pairCount -= 1;
                    if (pairCount == 0 && i < signArr.Length - 1)
                    {
                        splitList.Add(i + 1);
                    }
                }

                // A '}' with no matching '{' is logged, and scanning goes on.
                if (pairCount < 0)
                {
                    Debug.LogError("解析Json异常，i = "+i+"，本地字符串："+jsonArray);
                }
            }

            objList = new List<T>();
            // Each slice starts one past its split point, which skips the '[' or ',', and ends
            // just before the next split point. With [0, 4, 8] it takes "{a}" from index 1 and
            // "{b}" from index 5.
            for (int i = 0; i < splitList.Count-1; i++)
            {
                int start = splitList[i] + 1;
                int length = splitList[i + 1] - start;
                string substring = jsonArray.Substring(start, length);
                objList.Add(UnityEngine.JsonUtility.FromJson<T>(substring));
            }
        }
    }

    public static void LoadStringFromPersistent(string fileName, ref string strResult)
    {
        if (FileExistInPersistent(fileName) == false)
        {
            return;
        }
        using (FileStream fs = new FileStream(System.IO.Path.Combine(Application.persistentDataPath, fileName), FileMode.Open, FileAccess.Read))
        {
            var bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            strResult = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Unlike the persistent loaders, this makes no existence check, so a missing path surfaces as
    /// the FileStream exception.
    /// </summary>
    public static void LoadFile(string fileAbsolutlyPath,ref string strResult)
    {
        using (FileStream fs = new FileStream(fileAbsolutlyPath, FileMode.Open, FileAccess.Read))
        {
            var bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            strResult = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }
    }

    public static bool DeleteFileFromPersistent(string fileName)
    {
        if (FileExistInPersistent(fileName) == false)
        {
            return false;
        }

        var filePath = System.IO.Path.Combine(Application.persistentDataPath, fileName);
        if (File.GetAttributes(filePath) == FileAttributes.Directory)
        {
            Directory.Delete(filePath);
        }
        else
        {
            File.Delete(filePath);
        }
        
        return true;
    }

    #endregion
    
    /// <summary>
    /// 随机枚举类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T RandomType<T>() where T : Enum
    {
        // A fresh System.Random picks an index from 0 to Length-1, so each declared value can be
        // returned.
        var eArray = Enum.GetValues(typeof(T)) as T[];
        var rd = new System.Random();
        return eArray[rd.Next(0, eArray.Length)];
    }

    public static long GetTimestampNow()
    {
        return GetTimestampByDateTime(System.DateTime.Now);
    }

    public static long GetTimestampByDateTime(System.DateTime date)
    {
        System.DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The date's Kind is overwritten to Utc before the epoch is subtracted, so its clock value
        // is used as is. For example, 1970-01-01 00:00:01 gives 1000.
        return (long)(System.DateTime.SpecifyKind(date, System.DateTimeKind.Utc) - dtStart).TotalMilliseconds;
    }

    public static System.DateTime TimestampToDateTime(long timestamp)
    {
        DateTime dtStart = DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Local);
        // Milliseconds become ticks at 10,000 per ms, since one tick is 100 ns. A timestamp of
        // 1000 gives 10,000,000 ticks, one second after the epoch.
        TimeSpan toNow = new TimeSpan(timestamp * 10000);
        return dtStart.Add(toNow);
    }
}
