// The game's hub: constants, the master tables read from res/, the art and sound sets, the
// system save and the game save, starting, saving and loading a store, sound, the form stack
// helpers and the event scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using java.io;
using java.util;
using kairo.unity;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using data_kasa;
using game_kasa;
using form;

namespace main
{
    public partial class AppData
    {
        // sysSave_.ints: the last slot, the settings, and per slot the term of its two saves
        // (year * 10000 + month * 100 + week, zero-based; -1 when there is none). The callers
        // read 11 (the game was cleared once) and 16 (the store was shared once) by number.
        public const int S_LASTSAVE = 0;
        public const int S_BGMVOLUME = 1;           // 0..5, times 51 for the player
        public const int S_SEVOLUME = 2;
        public const int S_ORIENTATION = 3;
        public const int S_ADSCREEN_DIRECTION = 4;
        public const int S_SLOT1_YEAR = 5;          // normal save, slots 1 and 2
        public const int S_SLOT1_SAVETERM = 7;      // suspend save, slots 1 and 2
        public const int S_SPEED = 9;
        public const int S_QUALITY = 12;            // 1 draws the extras (the build frames)
        public const int S_CURRENCY = 14;           // 0 yen, 1 dollars
        private const int S_INT_NUM = 20;
        // sysSave_.lngs / strs / bins; lngs[0] and strs[0] are the high score and its store.
        private const int S_HISCORE = 0;
        public const int S_SLOT1_NAME = 1;          // suspend save's store name, slots 1 and 2
        public const int S_SLOT1_NAME2 = 3;         // normal save's store name
        public const int S_SLOT1_MONEY = 5;         // suspend save's money, as text
        public const int S_SLOT1_MONEY2 = 7;
        public const int S_SEND_SAVEDATA = 9;
        private const int S_STR_NUM = 10;
        private const int S_BIN_CHIP = 0;           // chip models found in any game
        private const int S_BIN_SPFLOOR = 1;        // special floors found in any game
        public const int S_BIN_CUST_EXIST = 2;      // per customer: 0 unknown, 1 found, 2 regular
        private const int S_BIN_NUM = 3;
        private const int SLOT_NUM = 2;

        // Sprite banks and frames of the title and the cursor.
        public const int S_CUR_POINTER = 0;
        public const int S_TI_NOREN2 = 1;
        public const int S_TI_TITLE = 2;
        public const int S_NOREN_BACK = 0;
        public const int S_NOREN_BACK_ON = 1;
        public const int S_TI_TITLE_MORO = 0;

        // Volume kinds of the sound player, and sounds of resSound_.
        public const int KIND_BGM = 0;
        public const int KIND_SE = 1;
        public const int KIND_BGM_TITLE = 5;
        public const int KIND_BGMOLDER_SYS = 6;
        private const int SOUND_NUM = 13;

        // Ids into softLabels_.
        public const int SOFTLABEL__OK = 1;
        public const int SL_OPEN_KASA = 58;
        public const int SL_APLIEND_GAME = 59;
        public const int SL_AFTER_ALL = 60;

        public const string SITE_URL = "https://depart.example/";

        // Display switches (1 on), changed from the debug screen.
        public static int FLG_FUKIDASHI_DISP = 1;
        public static int FLG_NYUUKIN = 1;
        public static int FLG_SHOPPING_BAG = 1;

        // Seconds one week (10800 time units) takes at 20 frames a second, and the time units a
        // frame adds.
        public static int DAY_SECOND = 30;
        public static int FRAME_TIME = 10800 / (DAY_SECOND * 20);

        private const long MONEY_MAX = 999999999L;
        private const long START_MONEY = 3000L;

        public static int currentSaveSlot_;

        public static string[] talks_;
        public static string[] softLabels_;
        // Shops that the share reward unlocks instead of a heart price.
        public static readonly int[] shareBlockTenantID = { 85 };

        public ChipModel[] chipModels_K_;
        public Service[] service;
        public SpFloor[] spFloor;
        public Customer[] customer;
        public Clerk[] clerk;
        public CustomerComment[] customer_comment;
        public RankingEva[] ranking_eva;
        public EventData[] eventData_;
        public ApartArea[] apart_area;
        public string[] manualTexts_;
        public string[] newsTitles_;
        public string[] newsTexts_;
        private ApartProject2[] projects_;

        public ResourceManager resCom_;
        public ResourceManager resCom2_;
        public ResourceManager resHuman_;
        public ResourceManager resEvent_;
        public ResourceManager resArea_;
        public ResourceManager resSale_;
        public ResourceManager resSound_;

        public SaveData sysSave_;
        public SaveData save_;

        public TestForm frmTest_;
        public FormBase frmBoot_;

        // Event scripts waiting for their delay to pass.
        private Vector delayEvents_ = new Vector();
        private int bgmId_ = -1;

        private static AppData instance_;

        public static AppData GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new AppData();
                instance_.Init();
            }
            return instance_;
        }

        /// <summary>
        /// Runs after the instance is published, because the tables' constructors (ApartArea)
        /// and the forms ask for it.
        /// </summary>
        private void Init()
        {
            resCom_ = new ResourceManager(160, 64, 0);
            resCom2_ = new ResourceManager(160, 64, 0);
            resHuman_ = new ResourceManager(128, 64, 0);
            resEvent_ = new ResourceManager(32, 32, 0);
            resArea_ = new ResourceManager(64, 8, 0);
            resSale_ = new ResourceManager(16, 8, 0);
            resSound_ = new ResourceManager(0, 0, SOUND_NUM);

            softLabels_ = ReadIdTable("soft_label.txt");
            talks_ = ReadIdTable("talk.txt");
            string[][] news = ReadIdRows("news.txt", 2);
            newsTitles_ = new string[news.Length];
            newsTexts_ = new string[news.Length];
            for (int i = 0; i < news.Length; i++)
            {
                newsTitles_[i] = news[i][0];
                newsTexts_[i] = news[i][1];
            }
            manualTexts_ = ReadLines("manual.txt");

            chipModels_K_ = ReadTable("chip_model.txt", (no, row) => new ChipModel(no, row));
            service = ReadTable("service.txt", (no, row) => new Service(no, row));
            spFloor = ReadTable("sp_floor.txt", (no, row) => new SpFloor(no, row));
            customer = ReadTable("customer.txt", (no, row) => new Customer(no, row));
            clerk = ReadTable("clerk.txt", (no, row) => new Clerk(no, row));
            customer_comment = ReadTable("customer_comment.txt", (no, row) => new CustomerComment(no, row));
            ranking_eva = ReadTable("ranking_eva.txt", (no, row) => new RankingEva(no, row));
            eventData_ = ReadTable("event.txt", (no, row) => new EventData(row));
            apart_area = ReadTable("apart_area.txt", (no, row) => new ApartArea(no, row));
            projects_ = ReadTable("apart_project.txt", (no, row) => new ApartProject2(no, row));
            ApartArea.SetTaskData(apart_area, projects_);
            Customer.SetSpecislCharaId();

            sysSave_ = NewSystemSave();
            string path = SystemFilePath();
            if (File.Exists(path))
            {
                sysSave_.Deserialize(new ByteArrayInputStream(File.ReadAllBytes(path)));
                FitSystemBins();
            }
            currentSaveSlot_ = sysSave_.ints[S_LASTSAVE];
            save_ = NewSave("");

            frmTest_ = new TestForm();
            // The hidden re-download of the title boots the game again: a fresh title.
            frmBoot_ = new TitleForm();
        }

        // ------------------------------------------------------------------
        // Data files
        // ------------------------------------------------------------------

        /// <summary>The rows of a file in res/: blank lines and lines starting with '#' left out.</summary>
        private static string[] ReadLines(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "res", name);
            List<string> rows = new List<string>();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                rows.Add(line);
            }
            return rows.ToArray();
        }

        /// <summary>One object a row, made by the table's own Load(no, src) constructor.</summary>
        private static T[] ReadTable<T>(string name, Func<int, string, T> make)
        {
            string[] rows = ReadLines(name);
            T[] table = new T[rows.Length];
            for (int i = 0; i < rows.Length; i++)
                table[i] = make(i, rows[i]);
            return table;
        }

        /// <summary>
        /// Rows "id\tcell\tcell..." placed at their id: row id holds its cells after the id,
        /// split into cellNum parts (the last part keeps any further tabs).
        /// </summary>
        private static string[][] ReadIdRows(string name, int cellNum)
        {
            string[] lines = ReadLines(name);
            int size = 0;
            foreach (string line in lines)
                size = Math.Max(size, java.lang.JInteger.ParseInt(line.Split('\t')[0]) + 1);
            string[][] table = new string[size][];
            foreach (string line in lines)
            {
                string[] cells = line.Split('\t', cellNum + 1);
                string[] row = new string[cellNum];
                for (int i = 0; i < cellNum; i++)
                    row[i] = i + 1 < cells.Length ? cells[i + 1] : "";
                table[java.lang.JInteger.ParseInt(cells[0])] = row;
            }
            for (int i = 0; i < size; i++)
            {
                if (table[i] == null)
                    table[i] = new string[cellNum];
            }
            return table;
        }

        /// <summary>
        /// Rows "id\ttext" placed at their id, the text keeping its tabs: a talk is its
        /// "character\tnext\tpage..." record, a soft label its text. Missing ids are "".
        /// </summary>
        private static string[] ReadIdTable(string name)
        {
            string[][] rows = ReadIdRows(name, 1);
            string[] table = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++)
                table[i] = rows[i][0] ?? "";
            return table;
        }

        // ------------------------------------------------------------------
        // Saves
        // ------------------------------------------------------------------

        private static SaveData NewSave(string name)
        {
            SaveData save = new SaveData(SaveData.INT_NUM, SaveData.LNG_NUM, SaveData.STR_NUM, 0);
            save.strs[SaveData.STR__NAME] = name;
            save.lngs[SaveData.LNG__PY] = START_MONEY;
            return save;
        }

        private SaveData NewSystemSave()
        {
            SaveData save = new SaveData(S_INT_NUM, 1, S_STR_NUM, S_BIN_NUM);
            for (int i = 0; i < SLOT_NUM; i++)
            {
                save.ints[S_SLOT1_YEAR + i] = -1;
                save.ints[S_SLOT1_SAVETERM + i] = -1;
                save.strs[S_SLOT1_MONEY + i] = "0";
                save.strs[S_SLOT1_MONEY2 + i] = "0";
            }
            save.ints[S_BGMVOLUME] = 3;
            save.ints[S_SEVOLUME] = 3;
            save.ints[S_QUALITY] = 1;
            save.bins[S_BIN_CHIP] = new byte[chipModels_K_.Length];
            save.bins[S_BIN_SPFLOOR] = new byte[spFloor.Length];
            save.bins[S_BIN_CUST_EXIST] = new byte[customer.Length];
            return save;
        }

        /// <summary>The system save's blocks keep one byte per row of their table.</summary>
        private void FitSystemBins()
        {
            int[] sizes = { chipModels_K_.Length, spFloor.Length, customer.Length };
            for (int i = 0; i < sizes.Length; i++)
            {
                if (sysSave_.bins[i].Length < sizes[i])
                    Array.Resize(ref sysSave_.bins[i], sizes[i]);
            }
        }

        private static string SystemFilePath()
        {
            return Path.Combine(Host.SaveDir, "system.sav");
        }

        private static string SaveFilePath(int slot, bool suspend)
        {
            return Path.Combine(Host.SaveDir, "slot" + (slot + 1) + (suspend ? "_suspend" : "") + ".sav");
        }

        /// <summary>
        /// Starts a new store under that name in that slot: a fresh game save, the player's data,
        /// the customers, the areas and the rival reset, and the first floors built.
        /// </summary>
        public void NewGame(int slot, string name)
        {
            currentSaveSlot_ = slot;
            save_ = NewSave(name);
            save_.ints[SaveData.INT__SLOT] = slot;
            ResetWorld();
            PlayerData.now_HNNum = 12;
            PlayerData.now_BFNum = 0;
            PlayerData.now_FNum = 4;

            PlayerData p_data = PlayerData.GetInstance();
            p_data.NewGame();
            // DepartRankUp arms the rank-up reminder (flg_nextRankWatch) for the next rank; the
            // first rank is armed here, or the store could never apply for a rank-up.
            p_data.nextRank_cnt = PlayerData.NEXTRANKING_TIME;
            p_data.CreateEquipBuildV();
            for (int i = 0; i < customer.Length; i++)
                customer[i].NewGame();
            for (int i = 0; i < apart_area.Length; i++)
                apart_area[i].NewGame();
            Rival.GetInstance().NewGame();

            // The entrances go first: laying the first floors clears the cells and lays the
            // floor chip under them again, which keeps them.
            Map map = Map.GetInstance();
            map.SetInitDepartEntrance(PlayerData.now_HNNum);
            map.SetInitDepartTenant();
            Camera.GetInstance().SetCameraLimitData();
            p_data.SetDapartData();
            sysSave_.ints[S_LASTSAVE] = slot;
        }

        /// <summary>
        /// Reads back the slot's normal or suspend save. A missing or broken file throws; the
        /// title then says the load failed.
        /// </summary>
        public void LoadGame(int slot, bool suspend)
        {
            InputStream stream = new ByteArrayInputStream(File.ReadAllBytes(SaveFilePath(slot, suspend)));
            SaveData save = NewSave("");
            save.Deserialize(stream);
            currentSaveSlot_ = slot;
            save_ = save;
            ResetWorld();

            PlayerData p_data = PlayerData.GetInstance();
            p_data.Deserialize(stream);
            p_data.CreateEquipBuildV();
            Map.GetInstance().Deserialize(stream);
            for (int i = 0; i < customer.Length; i++)
                customer[i].Deserialize(stream);
            for (int i = 0; i < apart_area.Length; i++)
                apart_area[i].Deserialize(stream);
            HumanManager.GetInstance().Deserialize(stream);
            VehicleManager.GetInstance().Deserialize(stream);
            Rival.GetInstance().Deserialize(stream);
            int num = StreamUtil.ReadInt(stream);
            for (int i = 0; i < num; i++)
            {
                DelayEvent ev = new DelayEvent();
                ev.Deserialize(stream);
                delayEvents_.AddElement(ev);
            }

            // The routes and the store's totals come from the loaded floors.
            TempNode.GetInstance().SetMovePathData();
            Map.GetInstance().ChMoveGround();
            Camera.GetInstance().SetCameraLimitData();
            p_data.SetDapartData();
            sysSave_.ints[S_LASTSAVE] = slot;
        }

        /// <summary>
        /// Empties what a store left behind in this run (the floors, the people, the vehicles,
        /// the player's lists), because loading and the first floors only add to them.
        /// </summary>
        private void ResetWorld()
        {
            delayEvents_.RemoveAllElements();
            PlayerData p_data = PlayerData.GetInstance();
            p_data.tenantData_v.RemoveAllElements();
            p_data.getModelOrder_v.RemoveAllElements();
            Tenant[][] tenant = Map.GetInstance().tenant;
            for (int y = 0; y < tenant.Length; y++)
            {
                for (int x = 0; x < tenant[y].Length; x++)
                    tenant[y][x] = new Tenant(y, x);
            }
            Human_K[] human_k = HumanManager.GetInstance().human_k;
            for (int i = 0; i < human_k.Length; i++)
                human_k[i] = new Human_K(i);
            VehicleManager vm = VehicleManager.GetInstance();
            Array.Clear(vm.train_flgExist);
            Array.Clear(vm.bus_flgExist);
            Array.Clear(vm.heli_flgExist);
        }

        public void SaveGame()
        {
            SaveGame(false);
        }

        /// <summary>
        /// Writes the game into the current slot's normal or suspend save, then that save's term,
        /// name and money into the system save for the title.
        /// </summary>
        public void SaveGame(bool suspend)
        {
            ByteArrayOutputStream os = new ByteArrayOutputStream();
            save_.Serialize(os);
            PlayerData p_data = PlayerData.GetInstance();
            p_data.Serialize(os);
            Map.GetInstance().Serialize(os);
            for (int i = 0; i < customer.Length; i++)
                customer[i].Serialize(os);
            for (int i = 0; i < apart_area.Length; i++)
                apart_area[i].Serialize(os);
            HumanManager.GetInstance().Serialize(os);
            VehicleManager.GetInstance().Serialize(os);
            Rival.GetInstance().Serialize(os);
            StreamUtil.WriteInt(os, delayEvents_.Size());
            for (int i = 0; i < delayEvents_.Size(); i++)
                ((DelayEvent)delayEvents_.ElementAt(i)).Serialize(os);
            WriteFile(SaveFilePath(currentSaveSlot_, suspend), os.ToByteArray());

            int slot = currentSaveSlot_;
            sysSave_.ints[(suspend ? S_SLOT1_SAVETERM : S_SLOT1_YEAR) + slot] = save_.ints[SaveData.INT__YEAR] * 10000
                + save_.ints[SaveData.INT__MONTH] * 100 + save_.ints[SaveData.INT__WEEK];
            sysSave_.strs[(suspend ? S_SLOT1_NAME : S_SLOT1_NAME2) + slot] = save_.strs[SaveData.STR__NAME];
            sysSave_.strs[(suspend ? S_SLOT1_MONEY : S_SLOT1_MONEY2) + slot] = save_.lngs[SaveData.LNG__PY].ToString();
            sysSave_.ints[S_LASTSAVE] = slot;
            // The title's passers-by are the customers known in any game, regulars going in.
            byte[] exist = sysSave_.bins[S_BIN_CUST_EXIST];
            for (int i = 0; i < customer.Length && i < exist.Length; i++)
            {
                int state = customer[i].regular_info == 1 ? 2 : (p_data.customer_find[i] ? 1 : 0);
                exist[i] = (byte)Math.Max(exist[i], state);
            }
            SaveSystem();
        }

        public void SaveSystem()
        {
            ByteArrayOutputStream os = new ByteArrayOutputStream();
            sysSave_.Serialize(os);
            WriteFile(SystemFilePath(), os.ToByteArray());
        }

        private static void WriteFile(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
            Host.Print("save: " + path);
        }

        /// <summary>
        /// The hidden support command of the title: the current slot's save, with the system save
        /// when asked, goes to the log as base64 under the subject.
        /// </summary>
        public void SendSaveData(string subject, bool withSystem)
        {
            StringBuilder sb = new StringBuilder(subject);
            string path = SaveFilePath(currentSaveSlot_, false);
            if (File.Exists(path))
                sb.Append(" slot:").Append(Convert.ToBase64String(File.ReadAllBytes(path)));
            if (withSystem && File.Exists(SystemFilePath()))
                sb.Append(" system:").Append(Convert.ToBase64String(File.ReadAllBytes(SystemFilePath())));
            Log.Info(sb.ToString());
        }

        public long GetHighScore()
        {
            return sysSave_.lngs[S_HISCORE];
        }

        public void AddMoney(long value)
        {
            save_.lngs[SaveData.LNG__PY] = Math.Min(save_.lngs[SaveData.LNG__PY] + value, MONEY_MAX);
        }

        public void SubMoney(long value)
        {
            save_.lngs[SaveData.LNG__PY] -= value;
        }

        // ------------------------------------------------------------------
        // Sound (the player keeps only the state)
        // ------------------------------------------------------------------

        public void PlayBgm(int id)
        {
            if (bgmId_ != -1 && bgmId_ != id)
                resSound_.sound[bgmId_].Stop();
            bgmId_ = id;
            resSound_.sound[id].Play();
        }

        public void PlaySe(int id)
        {
            resSound_.sound[id].Play();
        }

        public void StopSe(int id)
        {
            resSound_.sound[id].Stop();
        }

        public void PlayJingle(int id)
        {
            PriPlaySe_downBgmVolume(id);
        }

        /// <summary>The sound over a BGM turned down to a quarter, until SetBgmVolume.</summary>
        public void PriPlaySe_downBgmVolume(int id)
        {
            SoundPlayer.GetInstance().SetVolume(KIND_BGM, sysSave_.ints[S_BGMVOLUME] * 51 / 4);
            PlaySe(id);
        }

        public void SetBgmVolume()
        {
            SoundPlayer.GetInstance().SetVolume(KIND_BGM, sysSave_.ints[S_BGMVOLUME] * 51);
        }

        // ------------------------------------------------------------------
        // Forms
        // ------------------------------------------------------------------

        public bool Push(FormBase form)
        {
            return FormManager.GetInstance().Push(form);
        }

        public bool IsTopForm(FormBase form)
        {
            return FormManager.GetInstance().GetTopForm() == form;
        }

        /// <summary>Closes every window over the game screen.</summary>
        public bool PopAllSubForms()
        {
            FormManager fm = FormManager.GetInstance();
            while (fm.GetTopForm() is SubForm)
                fm.Pop();
            return true;
        }

        /// <summary>
        /// Closes the menus (SubForm.IsMenu) wherever they are in the stack; the windows over
        /// them, such as the one a menu item just opened, are put back in their order.
        /// </summary>
        public bool RemoveAllMenuForms()
        {
            FormManager fm = FormManager.GetInstance();
            int lowest = -1;
            for (int i = 0; i < fm.GetFormCount(); i++)
            {
                SubForm sub = fm.GetForm(i) as SubForm;
                if (sub != null && sub.IsMenu())
                {
                    lowest = i;
                    break;
                }
            }
            if (lowest == -1)
                return true;
            List<FormBase> kept = new List<FormBase>();
            while (fm.GetFormCount() > lowest)
            {
                SubForm sub = fm.GetTopForm() as SubForm;
                if (sub == null || !sub.IsMenu())
                    kept.Insert(0, fm.GetTopForm());
                fm.Pop();
            }
            // Opened again, the last first: the first one opened shows on top.
            for (int i = kept.Count - 1; i >= 0; i--)
                fm.Push(kept[i]);
            return true;
        }

        /// <summary>
        /// True when the soft key now labelled softLabels_[id] was pushed this frame (an empty
        /// label is no key), or when a key of keyMask was.
        /// </summary>
        public bool IsPushSoftLabel(int id)
        {
            return IsPushSoftLabel(id, 0);
        }

        public bool IsPushSoftLabel(int id, int keyMask)
        {
            Canvas canvas = Canvas.GetInstance();
            if (keyMask != 0 && canvas.CheckKeyPulse(keyMask))
                return true;
            string label = softLabels_[id];
            if (label.Length == 0)
                return false;
            return (canvas.CheckKeyPulse(Canvas.LSK) && label.Equals(canvas.GetLeftSoftLabel()))
                || (canvas.CheckKeyPulse(Canvas.RSK) && label.Equals(canvas.GetRightSoftLabel()));
        }

        // ------------------------------------------------------------------
        // Event scripts
        // ------------------------------------------------------------------

        public void ExecEvent(int id, string arg)
        {
            ExecEvent(id, arg, frmTest_);
        }

        /// <summary>
        /// Runs the script of event id (EventData.execsScript_, one command a line: the SCR_ id,
        /// then its values). Its windows are opened by owner in the script's order.
        /// </summary>
        public void ExecEvent(int id, string arg, MyFormBase owner)
        {
            RunScript(id, 0, arg, owner);
        }

        /// <summary>
        /// Advances the waiting scripts by add time units; one whose delay has passed goes on
        /// from the line after its SCR_DELAY.
        /// </summary>
        public void UpdateDelayEvents(int add)
        {
            for (int i = delayEvents_.Size() - 1; i >= 0; i--)
            {
                DelayEvent ev = (DelayEvent)delayEvents_.ElementAt(i);
                ev.wait_ -= add;
                if (ev.wait_ > 0)
                    continue;
                delayEvents_.RemoveElementAt(i);
                RunScript(ev.delayId_, ev.line_, ev.arg_, frmTest_);
            }
        }

        private void RunScript(int id, int line, string arg, MyFormBase owner)
        {
            int index = EventData.Search(eventData_, id);
            if (index == -1)
                return;
            int[][] script = eventData_[index].execsScript_;
            PlayerData p_data = PlayerData.GetInstance();
            for (; line < script.Length; line++)
            {
                int[] cmd = script[line];
                int value = cmd.Length > 1 ? cmd[1] : 0;
                switch (cmd[0])
                {
                    case EventData.SCR_MONEY:
                        if (value >= 0)
                            AddMoney(value);
                        else
                            SubMoney(-value);
                        break;
                    case EventData.SCR_EVENT:
                        RunScript(value, 0, arg, owner);
                        break;
                    case EventData.SCR_TALK:
                        owner.Push(SubForm.MakeTalkForm(value, arg));
                        break;
                    case EventData.SCR_NEWS:
                        owner.Push(SubForm.MakeNews(value, arg));
                        break;
                    case EventData.SCR_EVTMSG:
                        // The talk's pages are the event window's "picture&text" pages.
                        owner.Push(SubForm.MakeEvent(talks_[value].Split('\t', 3)[2], arg));
                        break;
                    case EventData.SCR_DELAY:
                    case EventData.SCR_WAIT:
                        delayEvents_.AddElement(new DelayEvent(id, line + 1, value, -1, -1, arg));
                        return;
                    case EventData.SCR_FIND_ITEM:
                        p_data.item_numFind[value] = true;
                        break;
                    case EventData.SCR_RESEARCH_ITEM:
                        p_data.item_numFind[value] = true;
                        p_data.item_numHave[value]++;
                        break;
                    case EventData.SCR_FIND_CHIP:
                        if (!p_data.chipModel_find[value])
                            p_data.DiscoverTenant(chipModels_K_[value]);
                        break;
                    case EventData.SCR_FLAG_ON:
                    case EventData.SCR_FLAG_OFF:
                        SetEventFlag(p_data, value, cmd[2], cmd[0] == EventData.SCR_FLAG_ON);
                        break;
                    case EventData.SCR_CUSTOEMR:
                        p_data.DiscovertCustomer(customer[value]);
                        break;
                    case EventData.SCR_SPECIAL:
                        PlayJingle(value);
                        break;
                    case EventData.SCR_HEART:
                        if (value >= 0)
                            p_data.AddHeart(value);
                        else
                            p_data.SubHeart(-value);
                        break;
                    case EventData.SCR_POPULAR:
                        p_data.Cal_departSalePoint(PlayerData.SALEPID_EVENT, value);
                        break;
                }
            }
        }

        /// <summary>Flag words: 0 flg_eventAct, 1 flg_eventAct2, 2 flg_eventAct3, 3 flg_game, 4 flg_newMark.</summary>
        private static void SetEventFlag(PlayerData p_data, int word, int bits, bool on)
        {
            switch (word)
            {
                case 0: p_data.flg_eventAct = on ? BitUtil.On(p_data.flg_eventAct, bits) : BitUtil.Off(p_data.flg_eventAct, bits); break;
                case 1: p_data.flg_eventAct2 = on ? BitUtil.On(p_data.flg_eventAct2, bits) : BitUtil.Off(p_data.flg_eventAct2, bits); break;
                case 2: p_data.flg_eventAct3 = on ? BitUtil.On(p_data.flg_eventAct3, bits) : BitUtil.Off(p_data.flg_eventAct3, bits); break;
                case 3: p_data.flg_game = on ? BitUtil.On(p_data.flg_game, bits) : BitUtil.Off(p_data.flg_game, bits); break;
                case 4: p_data.flg_newMark = on ? BitUtil.On(p_data.flg_newMark, bits) : BitUtil.Off(p_data.flg_newMark, bits); break;
            }
        }

        /// <summary>A human's command queue (int[] each): the count, then each command's length and values.</summary>
        public void SerializeScripts(OutputStream os, Vector scripts)
        {
            StreamUtil.WriteInt(os, scripts.Size());
            for (int i = 0; i < scripts.Size(); i++)
            {
                int[] cmd = (int[])scripts.ElementAt(i);
                StreamUtil.WriteInt(os, cmd.Length);
                for (int j = 0; j < cmd.Length; j++)
                    StreamUtil.WriteInt(os, cmd[j]);
            }
        }

        public Vector DeserializeScripts(InputStream stream)
        {
            Vector scripts = new Vector();
            int num = StreamUtil.ReadInt(stream);
            for (int i = 0; i < num; i++)
            {
                int[] cmd = new int[StreamUtil.ReadInt(stream)];
                for (int j = 0; j < cmd.Length; j++)
                    cmd[j] = StreamUtil.ReadInt(stream);
                scripts.AddElement(cmd);
            }
            return scripts;
        }
    }
}
