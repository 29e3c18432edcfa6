/*
 * Keeps per-add-in counts of how often each tool was started and finished, plus a hardware ID,
 * version, activation flag and trial data, and persists them to a file in the temp folder. A
 * single shared instance is loaded or created by GetFromFile through the GetInstance overloads.
 * The static StartIncrease, Increase and FinishIncrease do nothing until that instance exists;
 * after that they bump a counter and save at once. GetJSON packs the data into a compact,
 * length-capped JSON string, and GetFromJson and ParseJSON rebuild an instance from such a string.
 * The indexer creates missing per-add-in entries on demand through Fabric.Get.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO;

namespace AddIns.Templates.Statistic
{
    /// <summary>
    /// Класс ведения статистики по использованию инструментов Ultimate Suite for Excel,
    /// а также версии и кол-ва дней триального периода
    /// </summary>
  public class Statistic
  {
   #region Private fields

   /// <summary>
   /// Флаг, определяющий произошло ли обновление Ultimate Suite
   /// </summary>
   internal bool ExistsStatisticFile = true;

   /// <summary>
   /// Имя файла
   /// </summary>
    internal string FileName = "UltimateSuiteStatistic2016.xml";

    /// <summary>
    /// Хэл
    /// </summary>
    private string _hardwareID = string.Empty;

    /// <summary>
    /// Filled lazily by the indexer and entry by entry by ParseJSON, and exposed publicly through
    /// Addins.
    /// </summary>
    private SerializableDictionary<Addin, AddinStatistic> _addins = new SerializableDictionary<Addin, AddinStatistic>();

    /// <summary>
    /// Максимальная длина JSON
    /// </summary>
    private const int MAX_JSON_LENGTH = 500;

    #endregion

    /// <summary>
    /// Версия
    /// </summary>
    public string Version;

    /// <summary>
    /// Активирован ли продукт
    /// </summary>
    public bool Activated;

    /// <summary>
    /// Кол-во дней триала
    /// </summary>
    public int TrialDays;

    /// <summary>
    /// Разделитель для кодирования версии,триала и кол-ва дней триала,
    /// а также данных о запусках и завершениях инструмента
    /// </summary>
    public static char Delimiter = '.';

    /// <summary>
    /// Полный путь к Statistic
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private static string GetFilePath(string fileName)
    {
      // Relative to the folder from Path.GetTempPath; if that folder is cleared, the next
      // GetFromFile finds no file and starts fresh statistics.
      return Path.Combine(Path.GetTempPath(), fileName);
    }

    /// <summary>
    /// Сохранить
    /// </summary>
    public void Save()
    {
      // Every counter bump calls this, so each increment is written to disk immediately.
      ReadWriteSerializeHelper.SaveToFile(GetFilePath(this.FileName), true, this);
    }

    /// <summary>
    /// Shared by every static GetInstance and Increase method; it stays null until a loading
    /// overload of GetInstance runs.
    /// </summary>
    private static Statistic _instance = null;

    /// <summary>
    /// Возвращает экземпляр Statistics
    /// </summary>
    /// <param name="addin"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    public static Statistic GetInstance(Addin addin, string version)
    {
     return Statistic.GetInstance(addin, version, false);
    }

    public static Statistic GetInstance(Addin addin, string version, bool createNewStatistic)
    {
      // createNewStatistic forces a reload even when an instance exists, and GetFromFile then
      // deletes the file first, so all counters restart from zero.
      if (_instance == null || createNewStatistic)
        _instance = Statistic.GetFromFile(addin, version, createNewStatistic);

      return _instance;
    }
    /// <summary>
    /// Возвращает экземпляр Statistic
    /// </summary>
    /// <param name="addin"></param>
    /// <returns></returns>
    public static Statistic GetInstance(Addin addin)
    {
      // An existing instance is returned as is, and the empty version means GetFromFile leaves the
      // stored version untouched.
      if (_instance == null)
        _instance = Statistic.GetFromFile(addin, string.Empty, false);

      return _instance;
    }

    /// <summary>
    /// Возвращает экземпляр Statistic
    /// </summary>
    /// <returns></returns>
    public static Statistic GetInstance()
    {
      // Returns null if no loading overload has run yet.
      return _instance;
    }

    /// <summary>
    /// Увеличить значение запусков инструмента
    /// </summary>
    /// <param name="addin">Аддин</param>
    public static void StartIncrease(Addin addin)
    {
      // Any failure, including one inside Save, is swallowed so counting never disturbs the
      // calling tool.
      try
      {
        if (_instance != null)
        {
          // The indexer creates the entry on first use, so this also works for an add-in that has
          // no statistics yet.
          _instance[addin].Start++;
          _instance.Save();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Увеличить значение статистики в инструмента
    /// </summary>
    /// <param name="addin">Аддин</param>
    /// <param name="increase">Параметр увеличения статистики</param>
    public static void Increase(Addin addin, IncreaseType increase)
    {
      try
      {
        if (_instance != null)
        {
          // StartAndFinish matches both tests, so one call raises Start and Finish by one each.
          if (increase == IncreaseType.OnlyStart || increase == IncreaseType.StartAndFinish)
            _instance[addin].Start++;
          if (increase == IncreaseType.OnlyFinish || increase == IncreaseType.StartAndFinish)
            _instance[addin].Finish++;

          // Saves whichever counters were changed above.
          _instance.Save();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Увеличить значение завершений инструмента
    /// </summary>
    /// <param name="addin">Тип Аддина</param>
    public static void FinishIncrease(Addin addin)
    {
      try
      {
        if (_instance != null)
        {
          // Same pattern as StartIncrease, applied to the finish counter.
          _instance[addin].Finish++;
          _instance.Save();
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Получить полный путь к файлу статистики
    /// </summary>
    /// <param name="addin"></param>
    /// <returns></returns>
    public static string GetFilePath(Addin addin)
    {
      // The file name is chosen per add-in by Fabric, so the path depends on which add-in asks.
      string fileName = Fabric.GetFileName(addin); 

      return Statistic.GetFilePath(fileName);
    }

    /// <summary>
    /// Получить Statistic из файла
    /// </summary>
    /// <param name="addin">Аддин</param>
    /// <returns>Statistic</returns>
    public static Statistic GetFromFileWhenDeinstall(Addin addin)
    { 
        // Read-only counterpart of GetFromFile: it never deletes, creates or saves the file.
        string fileName = Fabric.GetFileName(addin);         

         //получим полный путь к файлу
     string filePath = Statistic.GetFilePath(fileName);

     Statistic statisticValue = null;

     try
     {
         //если файл существует то парсим его, если нет генерим новую статистику
         if (System.IO.File.Exists(filePath))
         {
             // If the helper returns something other than a Statistic, the as cast gives null and
             // the next member access throws into the catch below.
             statisticValue = ReadWriteSerializeHelper.GetFromFile(filePath, typeof(Statistic)) as Statistic;

             // The loaded FileName is replaced by the add-in's current name so a later Save writes
             // back to the path it was read from.
             if (fileName.Length > 0)
                 statisticValue.FileName = fileName;

             // The backing field starts empty, so IsNullOrEmpty covers both a missing and an empty
             // ID; the processor ID is then filled in.
             if (string.IsNullOrEmpty(statisticValue.HardwareID))
                 statisticValue.HardwareID = CpuInfo();
         }
         else
         {
             // With no file, a stand-alone instance is built in memory only; ExistsStatisticFile
             // false lets callers tell this case apart.
             statisticValue = new Statistic();
             statisticValue.ExistsStatisticFile = false;
             statisticValue.HardwareID = CpuInfo();                    
             // Version here is a marker made of Fabric.GetPropertyName plus a fixed suffix, not a
             // real version number.
             statisticValue.Version = Fabric.GetPropertyName(addin) + "nost";
             statisticValue.TrialDays = 0;     
             // Start at now makes CountDays 0.
             statisticValue.Start = DateTime.Now;
         }

         return statisticValue;
     
     }
     catch (Exception)
     {
         // Any failure yields a bare instance whose Version is a fixed marker, with zero counters,
         // an empty HardwareID and the default FileName.
         statisticValue = new Statistic();
         statisticValue.Version = "exc";     
         return statisticValue;
     }   

    }

    /// <summary>
    /// Получить Statistic из файла
    /// </summary>
    /// <param name="addin">Аддин</param>
    /// <returns>Statistic</returns>
    public static Statistic GetFromFile(Addin addin, string version, bool createNewStatistic)
    {
      string fileName = Fabric.GetFileName(addin);
      string filePath = Statistic.GetFilePath(fileName);

      // Deleting the file makes the branch below build and save a fresh instance; a failed delete
      // is ignored, and the old file is then read as usual.
      if (createNewStatistic && System.IO.File.Exists(filePath))
      {
        try
        {
          System.IO.File.Delete(filePath);
        }
        catch
        {
        }
      }

      Statistic statisticValue = null;

      try
      {
        //если файл существует то парсим его, если нет генерим новую статистику и пишем в файл
        if (System.IO.File.Exists(filePath))
        {
          statisticValue = ReadWriteSerializeHelper.GetFromFile(filePath, typeof(Statistic)) as Statistic;

          if (fileName.Length > 0)
            statisticValue.FileName = fileName;

          if (string.IsNullOrEmpty(statisticValue.HardwareID))
              statisticValue.HardwareID = CpuInfo();

          //если версия аддина пришла, записываем ее в статистику
          if (!string.IsNullOrEmpty(version))
          {
            // The file is rewritten only when the passed version differs (a null stored version
            // counts as empty), so repeated loads with the same version do not write.
            if (string.Compare((statisticValue.Version ?? string.Empty), version, StringComparison.InvariantCulture) != 0)
            {
              statisticValue.Version = version;
              statisticValue.Save();
            }
          }
        }
        else
        {
          // A missing or just-deleted file gives a new instance with the trial start set to now,
          // saved at once so the next load finds it.
          statisticValue = new Statistic();
          statisticValue.ExistsStatisticFile = false;
          statisticValue.Start = DateTime.Now;

          statisticValue.FileName = fileName;
          statisticValue.HardwareID = CpuInfo();

          // An empty version leaves Version null.
          if (version.Length > 0)
            statisticValue.Version = version;

          statisticValue.Save();
        }

        return statisticValue;
      }
      catch (Exception)
      {
        // The fallback instance is not saved, has an empty HardwareID and keeps the default
        // FileName, so a later Save writes to that default name.
        statisticValue = new Statistic();
        return statisticValue;
      }
    }
    

    /// Получить HardwareID компьютера
        public static String CpuInfo()
    {
        string res;

          try
              {
                      res = String.Empty;
                      // Queries the WMI class win32_processor and keeps the processorID of the
                      // first processor returned; the empty check and break stop after one.
                      System.Management.ManagementClass mc = new System.Management.ManagementClass("win32_processor");
                         System.Management.ManagementObjectCollection moc = mc.GetInstances();
                        foreach (System.Management.ManagementObject mo in moc)
                         {
                            if (res == "")
                                      {
                                       res = mo.Properties["processorID"].Value.ToString();
                                            break;
                                     }
                           }

                     // Empty when WMI returns no processors.
                     return res;
                 }
          catch
         {

                      // Any failure, such as WMI being unavailable or processorID having no value,
                      // gives the fixed text UNKNOWN.
                      return "UNKNOWN";

         }

     }

    /// <summary>
    /// Получить Statistic из файла
    /// </summary>
    /// <param name="fileName">Название файла</param>
    /// <returns>Statistic</returns>
    public static Statistic GetFromFile(string fileName)
    {
      // Unlike the add-in overloads, nothing here catches exceptions or fills in a missing
      // HardwareID.
      Statistic statisticValue = ReadWriteSerializeHelper.GetFromFile(GetFilePath(fileName), typeof(Statistic)) as Statistic;

      if (fileName.Length > 0)
        statisticValue.FileName = fileName;

      return statisticValue;
    }

    /// <summary>
    /// Получить экземпляр Statistic из JSON
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public static Statistic GetFromJson(string json)
    {
      // Starts from a default instance, so fields missing from the JSON keep their defaults: an
      // empty HardwareID, a null Version and no add-in entries.
      Statistic statistic = new Statistic();
      statistic.ParseJSON(json);

      return statistic;
    }

    /// <summary>
    /// Получить данные Statistic в виде JSON
    /// </summary>
    /// <returns></returns>
    public string GetJSON()
    {
      #region Получить данные Statistic в виде JSON

      string result = string.Empty;
      result += "{";

      // Built by hand: id and v come first, then one fragment per add-in from
      // GetJsonStatisticInfo, each preceded by a comma.
      result += AddinStatistic.GetJsonProperty("id", this.HardwareID);
      result += ",";
      result += AddinStatistic.GetJsonProperty("v", this.Version_Trial_TrialDays);

      string jsonStatisticInfo;
      foreach (KeyValuePair<Addin, AddinStatistic> item in this.Addins)
      {
        jsonStatisticInfo = item.Value.GetJsonStatisticInfo();

        // The two +1 terms are the comma before the fragment and the closing brace. Example: 480
        // characters so far and a 20-character fragment give 480+1+20+1 = 502 > 500, so the loop
        // stops, leaving out that fragment and every later add-in. Only id and v alone can push
        // the result past the cap.
        if (result.Length + 1 + jsonStatisticInfo.Length + 1 > MAX_JSON_LENGTH)
          break;

        result += ",";
        result += jsonStatisticInfo;
      }

      result += "}";

      return result;

      #endregion
    }

    /// <summary>
    /// Спарсить данные Statistic из JSON
    /// </summary>
    /// <param name="json"></param>
    public void ParseJSON(string json)
    {
      // Matches a single- or double-quoted key followed directly by a colon, then an optionally
      // quoted value of true, false or a run of letters, digits and + - , | _ . $ characters, so
      // nested objects are not parsed as units.
      System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"(?:\""|\')(?<key>[^""]*)(?:\""|\')(?=:)(?:\:\s*)(?:\""|\')?(?<value>true|false|[0-9a-zA-Z\+\-\,\|_\.\$]*)");
      System.Text.RegularExpressions.MatchCollection mtc = rex.Matches(json);

      string fieldName;
      string fieldValue;
      AddinStatistic addin;

      // Keys that have no case below are skipped, and a key that appears twice keeps its last
      // value.
      foreach (System.Text.RegularExpressions.Match m in mtc)
      {
        fieldName = m.Groups["key"].Value;
        fieldValue = m.Groups["value"].Value;

        switch (fieldName)
        {
          #region Просто запись в переменные

          case "id":
            this.HardwareID = fieldValue;
            break;
          case "v":
            // v is split back into version, activation, trial days and start date by
            // SetVersionTrialTrialDays.
            this.SetVersionTrialTrialDays(fieldValue);
            break;

          #endregion

          #region Парсинг статистики по Аддинам

          // Each short key maps to one Addin: a fresh AddinStatistic from Fabric.Get is filled by
          // ParseJsonStatisticInfo and replaces any entry already held for that add-in.
          case "mtw":
            addin = Fabric.Get(Addin.MergeTableWizard);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.MergeTableWizard] = addin;
            break;
          case "dre1":
            addin = Fabric.Get(Addin.DuplicateRemover);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.DuplicateRemover] = addin;
            break;
          case "dre2":
            addin = Fabric.Get(Addin.DedupeTable);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.DedupeTable] = addin;
            break;
          case "dre3":
            addin = Fabric.Get(Addin.CompareTwoTable);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CompareTwoTable] = addin;
            break;
          case "cww1":
            addin = Fabric.Get(Addin.CombineWorksheets);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CombineWorksheets] = addin;
            break;
          case "cww2":
            addin = Fabric.Get(Addin.CopySeveralSheets);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CopySeveralSheets] = addin;
            break;
          case "cww3":
            addin = Fabric.Get(Addin.ConsolidateWorksheets);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ConsolidateWorksheets] = addin;
            break;
          case "crw":
            addin = Fabric.Get(Addin.CombineRowsWizard);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CombineRowsWizard] = addin;
            break;
          case "cln1":
            addin = Fabric.Get(Addin.TrimSpaces);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.TrimSpaces] = addin;
            break;
          case "cln2":
            addin = Fabric.Get(Addin.RemoveCharacters);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.RemoveCharacters] = addin;
            break;
          case "cln3":
            addin = Fabric.Get(Addin.ChangeCase);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ChangeCase] = addin;
            break;
          case "cln4":
            addin = Fabric.Get(Addin.ConvertText);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ConvertText] = addin;
            break;
          case "cln5":
            addin = Fabric.Get(Addin.ClearFormatting);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ClearFormatting] = addin;
            break;
          case "cln6":
            addin = Fabric.Get(Addin.AddText);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.AddText] = addin;
            break;
          case "cln7":
            addin = Fabric.Get(Addin.SplitText);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SplitText] = addin;
            break;
          case "cln8":
            addin = Fabric.Get(Addin.ExtractText);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ExtractText] = addin;
            break;
          case "rnd1":
            addin = Fabric.Get(Addin.RandomGenerator);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.RandomGenerator] = addin;
            break;
          case "rnd2":
            addin = Fabric.Get(Addin.Shuffle);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.Shuffle] = addin;
            break;
          case "rnd3":
            addin = Fabric.Get(Addin.SelectRandomly);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SelectRandomly] = addin;
            break;
          case "mcw":
            addin = Fabric.Get(Addin.MergeCells);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.MergeCells] = addin;
            break;
          case "qt1":
            addin = Fabric.Get(Addin.QuickTools);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.QuickTools] = addin;
            break;
          case "qt2":
            addin = Fabric.Get(Addin.ColumnsManager);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.ColumnsManager] = addin;
            break;
          case "rns":
            addin = Fabric.Get(Addin.RandomSorter);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.RandomSorter] = addin;
            break;
          case "aefr":
            addin = Fabric.Get(Addin.FindReplace);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.FindReplace] = addin;
            break;
          case "fdd":
            addin = Fabric.Get(Addin.FuzzyDuplicateFinder);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.FuzzyDuplicateFinder] = addin;
            break;
          case "spn":
            addin = Fabric.Get(Addin.SplitNames);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SplitNames] = addin;
            break;
          case "spt":
            addin = Fabric.Get(Addin.SplitTableWizard);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SplitTableWizard] = addin;
            break;
          case "fbc":
            addin = Fabric.Get(Addin.FillBlankCells);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.FillBlankCells] = addin;
            break;
          case "fbl":
            addin = Fabric.Get(Addin.FindBrokenLinks);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.FindBrokenLinks] = addin;
            break;
          case "ssc1":
            addin = Fabric.Get(Addin.SelectSpecialCells);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SelectSpecialCells] = addin;
            break;
          case "ssc2":
            addin = Fabric.Get(Addin.SelectSpecialCellsByValue);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SelectSpecialCellsByValue] = addin;
            break;
          case "ssc3":
            addin = Fabric.Get(Addin.SelectSpecialCellsByValueColor);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SelectSpecialCellsByValueColor] = addin;
            break;
          case "cm":
            addin = Fabric.Get(Addin.CommentsManager);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CommentsManager] = addin;
            break;
          case "wbm":
            addin = Fabric.Get(Addin.WorkbookManager);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.WorkbookManager] = addin;
            break;
          case "cc":
            addin = Fabric.Get(Addin.CreateCards);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CreateCards] = addin;
            break;
          case "upt":
            addin = Fabric.Get(Addin.UnpivotTable);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.UnpivotTable] = addin;
            break;
          case "clr1":
            addin = Fabric.Get(Addin.CountSumOneColor);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CountSumOneColor] = addin;
            break;
          case "clr2":
            addin = Fabric.Get(Addin.CountSumAllColor);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.CountSumAllColor] = addin;
            break;
          case "transp":
            addin = Fabric.Get(Addin.TransposeRange);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.TransposeRange] = addin;
            break;
          case "flip":
            addin = Fabric.Get(Addin.FlipRange);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.FlipRange] = addin;
            break;
          case "swap":
            addin = Fabric.Get(Addin.SwapRanges);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.SwapRanges] = addin;
            break;
          case "wtm":
            addin = Fabric.Get(Addin.Watermark);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.Watermark] = addin;
            break;
          // An add-in whose key has no case here is dropped when parsing.
          case "tbl":
            addin = Fabric.Get(Addin.TableContent);
            addin.ParseJsonStatisticInfo(fieldValue);
            this.Addins[Addin.TableContent] = addin;
            break;
            

          #endregion
        }
      }
    }

    /// <summary>
    /// Дата установки триала
    /// </summary>
    public DateTime Start { get; set; }

    /// <summary>
    /// Кол-во дней после установки
    /// </summary>
    public int CountDays
    {
      get
      {
        // Whole days between now and Start, taken as absolute; e.g. a Start 12.5 days ago gives
        // 12, and a Start in the future also counts as positive.
        return Math.Abs((DateTime.Now - this.Start).Days);
      }
    }

    /// <summary>
    /// Хэл
    /// </summary>
    public string HardwareID
    {
      get
      {
        return this._hardwareID;
      }
      set
      {
        this._hardwareID = value;
      }

    }

    /// <summary>
    /// Установить версию
    /// </summary>
    /// <param name="value"></param>
    public void SetVersionTrialTrialDays(string value)
    {
      try
      {
        // Two layouts are accepted: seven parts (five version pieces, an activation:trial-days
        // piece, and days since start) or, for any other count, version, activation and trial
        // days.
        string[] valueArr = value.Split(Statistic.Delimiter);

        if (valueArr.Length == 7)
        {
          // Example: "1.2.3.4.5.r:30.12" has seven parts; Version becomes "12345" with the
          // delimiters dropped, Activated true, TrialDays 30, and Start 12 days before now.
          this.Version = valueArr[0] + valueArr[1] + valueArr[2] + valueArr[3] + valueArr[4];

          string[] trialArr = valueArr[5].Split(':'); //отделим зерошки
          // Any first piece other than "r" means not activated.
          this.Activated = (trialArr[0] == "r") ? true : false;
          this.TrialDays = Convert.ToInt32(trialArr[1]);
          this.Start = DateTime.Now.AddDays(-Convert.ToInt32(valueArr[6]));
        }
        else
        {
          // This layout leaves Start unchanged.
          this.Version = valueArr[0];
          this.Activated = (valueArr[1] == "r") ? true : false;
          this.TrialDays = Convert.ToInt16(valueArr[2]);
        }
      }
      catch
      {
        // On fewer than three parts or a non-numeric count, the whole raw value becomes Version;
        // fields set before the failure keep their new values.
        this.Version = value;
      }

    }

    /// <summary>
    /// Версия
    /// </summary>
    public string Version_Trial_TrialDays
    {
      get
      {
        // Version, then r or t, a colon and TrialDays, then CountDays, with Delimiter between the
        // groups; e.g. Version "5", activated, 30 trial days and 12 days elapsed give "5.r:30.12".
        return string.Format("{1}{0}{2}:{3}{0}{4}", Statistic.Delimiter, this.Version, (this.Activated) ? "r" : "t", this.TrialDays, this.CountDays);
      }

    }

    /// <summary>
    /// Статистика по Аддинам 
    /// </summary>
    public SerializableDictionary<Addin, AddinStatistic> Addins
    {
      set
      {
        // Replacing the dictionary discards every collected count; the indexer then works on the
        // new one.
        this._addins = value;
      }
      get
      {
        return this._addins;
      }
    }

    /// <summary>
    /// Получить статистику по конкретному Аддину, если статистики о нем еще нет то создается 
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public AddinStatistic this[Addin index]
    {
      set
      {
        // Adds or overwrites, the same result as assigning through the dictionary's own indexer.
        if (!this._addins.ContainsKey(index))
          this._addins.Add(index, value);
        else
          this._addins[index] = value;
      }
      get
      {
        // Reading a missing add-in stores a new entry from Fabric.Get, so the getter changes the
        // dictionary and that entry is included in the next Save.
        if (!this._addins.ContainsKey(index))
        {
          this._addins.Add(index, Fabric.Get(index));
        }

        return this._addins[index];
      }
    }
  }

        
}
