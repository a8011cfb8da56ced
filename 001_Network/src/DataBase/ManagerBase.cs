/*
 * Keeps one persistent, self-creating manager per TManager type, holding a keyed table of TData
 * rows. Rows come from CSV text parsed by Setup or SetupAsync, from an encrypted TextAsset in
 * Resources that feeds Setup, or from a MessagePack save file read by Load or Decode. Save,
 * SaveAsync and CallbackSaveAsync write that save file as a magic string, the master version, the
 * row count, then key/row pairs, and every reader expects this exact order. GetBaseNamePlus builds
 * the file name that all save, load, delete and resource paths share. The static accessors create
 * the instance when needed, and several of them reload from the save file when the table has been
 * reset to null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;


namespace DataBase {
    public abstract class ManagerBase<TManager, TData> : MonoBehaviour, IManagerBase, IDataAfterSetup where TManager : ManagerBase<TManager, TData>, new() where TData : DataBasis {
    
        /// <summary>
        /// Time budget in milliseconds that CallbackSaveAsync compares against its stopwatch to
        /// decide when to hand the frame back while packing rows.
        /// </summary>
        private static int FRAME_NEXT_MSEC;
    
        /// <summary>
        /// Comment tokens handed to CsvReader before each parse in Setup and SetupAsync.
        /// </summary>
        protected static readonly string[] DEFAULT_COMMENTS = {};
        /// <summary>
        /// Index of the first CSV row that Setup and SetupAsync scan; with autoComment on, this row
        /// is read as the header of column names.
        /// </summary>
        protected static readonly int DEFAULT_HEADER_LINE = 0;
        /// <summary>
        /// Member name that MakeData reads by reflection to get each row's key when a derived
        /// constructor gives no other name.
        /// </summary>
        protected static readonly string DEFAULT_IDNT_FIELD = "id";
        
        /// <summary>
        /// First string of every save stream; Load and CallbackDecode return false when the stream
        /// does not start with it.
        /// </summary>
        protected static readonly string SAVE_MAGIC = "ManagerBase";
        protected static readonly int MANAGER_BASE_VERSION = 1;
        /// <summary>
        /// Master version given to Setup when the table is built from the bundled local resource.
        /// </summary>
        protected static readonly int LOCAL_MASTER_VERASION = 0;
        
        //プロパティ不要
        protected readonly int managerVersion;
        /// <summary>
        /// Name of the TData field or property whose value becomes the dictionary key; when null,
        /// keys are row counters "0", "1", "2" and so on, counting only data rows.
        /// </summary>
        protected readonly string autoIdnt;
        /// <summary>
        /// When true, Setup skips rows whose first cell starts with '@' and reads the header row
        /// into a column-name map; when false, MakeData receives a null column map and the header
        /// row is parsed as data.
        /// </summary>
        protected readonly bool autoComment;
        
        /// <summary>
        /// About manager instance.
        /// </summary>
        protected static TManager instance = null;
        /// <summary>
        /// Type name of the concrete manager, used as the GameObject name and in error messages.
        /// </summary>
        public static readonly string managerName = typeof(TManager).Name;
        
        public static TManager Instance {
            get {
                return GetInstance();
            }
        }
        
        public static bool IsExistInstance {
            get {
                return instance != null;
            }
        }
        
        /// <summary>
        /// Unity runs Awake while AddComponent is still executing, and Awake stores the new
        /// component in instance, so the value returned below is the component created here.
        /// </summary>
        public static TManager GetInstance() {
            if(instance == null)
            {
                //	MonoBehaviourを継承しているのでnewは使えないが、Managerオブジェクトが
                // 存在していない時には自動で作るようにする.
                GameObject go = new GameObject();
                go.AddComponent <TManager>();
                go.name = managerName;
            }
            
            return instance;
        }
        
        /// <summary>
        /// Destroying the component triggers OnDestroy, which clears the static reference so a
        /// later GetInstance would build a fresh object.
        /// </summary>
        public void OnApplicationQuit() {
            if(instance != null) {
                Destroy(instance);
            }
        }
        
        /// <summary>
        /// The first component to wake becomes the singleton; any later one destroys its whole
        /// GameObject, and because OnDestroy only clears instance when it matches, the live manager
        /// survives that destroy.
        /// </summary>
        public void Awake() {
            
            if(instance!= null) {
                //Managerは１つしか存在させない.
                Destroy(gameObject);
            } else {
                //サーバデータはゲーム開始時に必ず存在することになるので
                // DontDestroyを使用.
                DontDestroyOnLoad(gameObject);
                // The static must be set before Clear and LocalSetup, because code those steps
                // reach may call GetInstance, which would otherwise build a second object.
                instance = this as TManager;
                Clear();

                CommonObject.Instance.Attach(gameObject);
                
                // Local setup errors are rethrown by localDataSetup wrapped with the manager name
                // and reported here, so a broken bundled table does not escape Awake as a raw
                // exception.
                if(DataDefine.IsUseLocal) {
                    try {
                        LocalSetup();
                    } catch(System.Exception e) {
                        Debug.BreakOrThrow("fatal error " + managerName + " local-setup data fail e=" + e);
                    }
                }
                
            }
        }

        /// <summary>
        /// The equality check keeps a duplicate manager destroyed in Awake from wiping the
        /// reference to the manager that is still live.
        /// </summary>
        public void OnDestroy() {
            //	マネージャオブジェクトが消えるときはInstanceも消す.
            if(instance == this) {
                instance = null;
            }
        }
        
        //PUBLIC　定数/メンバ
        public string DatabaseName {
            get {
                return m_databaseName;
            }
            protected set {
                m_databaseName = value;
            }
        }
        
        public int MasterVersion {
            get {
                return m_masterVersion;
            }
            protected set {
                m_masterVersion = value;
            }
        }

        /// <summary>
        /// Load, LoadBinary and Decode set this false while they work, and Load, Decode,
        /// localDataSetup, Setup and SetupAsync set it to their outcome at the end.
        /// </summary>
        public bool IsReady {
            get {
                return m_isReady;
            }
            protected set {
                m_isReady = value;
            }
        }

        public bool IsDefineOs {
            get {
                return m_isDefineOs;
            }
            protected set {
                m_isDefineOs = value;
            }
        }
        
        public bool IsDefineRegionGroup {
            get {
                return m_isDefineRegionGroup;
            }
            protected set {
                m_isDefineRegionGroup = value;
            }
        }
        
        public bool IsDefineLanguage {
            get {
                return m_isDefineLanguage;
            }
            protected set {
                m_isDefineLanguage = value;
            }
        }
        
        /// <summary>
        /// Suffix markers that GetBaseNamePlus puts before the client-type number and the
        /// region-group number in the file name.
        /// </summary>
        private static string ClientTypeStr = "_o";
        private static string RegionStr = "_r";
        
        protected Dictionary<string, TData> Dictionary {
            get {
                return m_dictionary;
            }
            set {
                m_dictionary = value;
            }        
        }

        /// <summary>
        /// Lazy view of the table: when it is null, the rows are reloaded from the save file. If
        /// that load also leaves it null, a new empty dictionary is returned but not stored, so the
        /// next access tries loading again. The constructor and Clear leave the table empty rather
        /// than null, so this reload only happens after Reset or after something assigns null.
        /// </summary>
        protected Dictionary<string, TData> CheckDictionary {
            get {
                if(Dictionary == null ) {
                    
                    Load(-1);
                    if(Dictionary == null) {
                        return new Dictionary<string, TData>();
                    }
                    
                }
                
                
                return m_dictionary;
            }
            set {
                m_dictionary = value;
            }        
        }
        
        //PRIVATE　メンバ
        private string m_databaseName;
        private int m_masterVersion;
        private bool m_isReady;
        private bool m_isDefineOs;
        private bool m_isDefineRegionGroup;
        private bool m_isDefineLanguage;
        
        private Dictionary<string, TData> m_dictionary;

        /// <summary>
        /// When true, CallbackDecode and SetupAsync ignore their input and rebuild the table from
        /// the bundled resource through LocalSetup.
        /// </summary>
        protected bool m_UseApiDownloadLocalData = false;

        //PUBLIC　コンストラクタ
        public ManagerBase(string _databaseName, int _managerVersion, bool _is_define_os, bool _is_define_region, bool _is_define_language, string _autoIdnt, bool _autoComment) {
            
            // The constructor ends with Clear, so the table is empty, the version is zero and
            // IsReady is false before Awake runs.
            DatabaseName = _databaseName;
            managerVersion = _managerVersion;
            IsDefineOs = _is_define_os;
            IsDefineRegionGroup = _is_define_region;
            IsDefineLanguage = _is_define_language;
            
            autoIdnt = _autoIdnt;
            autoComment = _autoComment;
            Clear();
        }
        /// <summary>
        /// Chained overload that turns comment and header handling on by default.
        /// </summary>
        public ManagerBase(string _databaseName, int _managerVersion, bool _is_define_os, bool _is_define_region, bool _is_define_language, string _autoIdnt) : this(_databaseName,_managerVersion,_is_define_os,_is_define_region,_is_define_language,_autoIdnt,true) {
        }
        /// <summary>
        /// Chained overload that reads keys from the member named by DEFAULT_IDNT_FIELD.
        /// </summary>
        public ManagerBase(string _databaseName, int _managerVersion, bool _is_define_os, bool _is_define_region, bool _is_define_language) : this(_databaseName,_managerVersion,_is_define_os,_is_define_region,_is_define_language,DEFAULT_IDNT_FIELD) {
        }
        /// <summary>
        /// A table with no region or language variants.
        /// </summary>
        public ManagerBase(string _databaseName, int _managerVersion, bool _is_define_os) : this(_databaseName,_managerVersion,_is_define_os,false,false) {
        }
        /// <summary>
        /// Manager version 1, no client-type, region or language variants.
        /// </summary>
        public ManagerBase(string _databaseName) : this(_databaseName,1,false) {
        }
        
        //PUBLIC　ファイルパス取得
        public string GetBaseNamePlus(bool force_use_region = false) {
            // Uses the manager's own DatabaseName as the base.
            return GetBaseNamePlus(DatabaseName, force_use_region);
        }

        /// <summary>
        /// The client-type and region numbers in the result are always 0 here; only the language
        /// part varies. With language variants off, the language id stays 0 and the code is "_all".
        /// </summary>
        public string GetBaseNamePlus(string base_name, bool force_use_region = false) {
            int  region_group_id = 0;
            int  language_id = 0;
            
            if(IsDefineLanguage) {
                // A stored language equal to Language.Kind is replaced by
                // GameCommonManager.OTHER_LANGUAGE before the language table is looked up.
                if(SaveDataManager.Data.m_LanguageID != Language.Kind)
                {
                    language_id = (int)SaveDataManager.Data.m_LanguageID;
                }
                else
                {
                    language_id = GameCommonManager.OTHER_LANGUAGE;
                }
            }
            
            string  lang_code = "_all";
            if( language_id > 0 ) {
                bool preloaded = false;
                // Count goes through GetInstance, so this check may create the language manager.
                // When its table is empty, the bundled language table is loaded just for this
                // lookup.
                if(LanguageDataManager.Count == 0) {
                    LanguageDataManager.Instance.LocalSetup();
                    // 読み込んだので必要なくなったらリセット
                    preloaded = true;
                }
                // A missing language row leaves the "_all" code in place.
                LanguageData lang = LanguageDataManager.Get(language_id);
                if(lang != null) {
                    lang_code = "_" + lang.language_code;
                }
                // Resets only the table that this call loaded, so a language table that was
                // already loaded elsewhere stays in memory.
                if(LanguageDataManager.IsExistInstance && preloaded) {
                    LanguageDataManager.Instance.Reset();
                }
            }
            

            // Example: base "item", language off, gives "item_o0_r0_all"; with a language row
            // whose language_code is "en" it gives "item_o0_r0_en".
            return base_name + ClientTypeStr + 0 + RegionStr + region_group_id + lang_code;
            
        }
        
        //サーバから取得したデータをレジュームで保存
        public void Save(string stroage_path=null) {
            string  dir;
            
            // An empty or null path means the default save directory; SetupFromEnc passes its own
            // storage path so the copy is written beside the source file.
            if(string.IsNullOrEmpty(stroage_path)) {
                
                dir       = DataDefine.GetSavePath();
                
            } else {
                
                dir       = stroage_path;
                
            }
                        
            string  file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            bool result      = AssetDataManager.WriteFile(dir, file_name, true, delegate(Stream stream) {
    
            //-------------------------------------
                //ここにファイルに保存処理記述
                
                MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
                // Version and count are packed as strings, and Load and CallbackDecode read them
                // back with int.Parse and long.Parse, so both sides must keep this order and these
                // types.
                packer.Pack(stream, ManagerBase<TManager, TData>.SAVE_MAGIC);
                packer.Pack(stream, MasterVersion.ToString());
                packer.Pack(stream, Dictionary.Count.ToString());
                
                foreach(KeyValuePair<string, TData> data in Dictionary) {
                    
                    packer.Pack(stream, data.Key);
                    packer.Pack(stream, data.Value);
                }
                
                return true;
            //-------------------------------------
                
            });
            
        }

        //ローカルの中身からリストを再構築
        public bool Load(int id=-1) {
            
            // IsReady stays false until the read finishes and is then set to the read result.
            IsReady = false;
            string  file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            bool result      = AssetDataManager.ReadFile(DataDefine.GetSavePath(), file_name, true, delegate(Stream stream) {
    
    
                
                //-------------------------------------
                
                MsgPack.ObjectPacker unpacker    = new MsgPack.ObjectPacker();
                // A stream with the wrong magic makes the callback return false; the table and
                // version are left untouched.
                string businessMagic = (string)unpacker.Unpack(typeof(string), stream);
                if(businessMagic != ManagerBase<TManager, TData>.SAVE_MAGIC)
                {
                    return false;//breakしていると、落ちないです。
                }
                //バージョンの代入
                string businessMajorVersionStr = (string)unpacker.Unpack(typeof(string), stream);
                int businessMajorVersion = int.Parse(businessMajorVersionStr);
                // The version is updated even when the rows below are skipped.
                MasterVersion = businessMajorVersion;
                
                // For a specific id whose DataDefine.IsStayDB flag is false, only the version is
                // read; the rows stay on disk and the call still counts as a success.
                if(id != -1 && !DataDefine.IsStayDB[id]) {
                    return true;
                }
                

                Dictionary<string, TData> tmp_dictionary = new Dictionary<string, TData>();

                string count_str = (string)unpacker.Unpack(typeof(string), stream);
                long count = long.Parse(count_str);
                for(long i = 0 ; i < count ; ++i) {

                    string idnt = (string)unpacker.Unpack(typeof(string), stream);
                    // The key written before each row is used as-is; a key repeated in the file
                    // makes Dictionary.Add throw.
                    TData  data = (TData) unpacker.Unpack(typeof(TData), stream);
                    // The packer fills the stored fields only; the row builds its derived state here.
                    data.AfterSetup();

                    tmp_dictionary.Add(idnt, data);

                }
                
                // The live table is replaced only after every row has been read, so a read that
                // stops part way never leaves a half-filled table.
                Dictionary = tmp_dictionary;
                
                AfterSetup();
                
                return true;
                
                //-------------------------------------
                
            });
            
            // The dump runs only after a successful read and only when DataDefine.IsDumpAfterSetup
            // is set.
            if(result == true && DataDefine.IsDumpAfterSetup) {
                DumpLog();
            }

            IsReady = result;
            return result;            
        }

        //サーバから取得したデータをレジュームで保存
        public IEnumerator SaveAsync(Action<bool> set_return_callback) {
            
            //-------------------------------------
            //ここにファイルに保存処理記述
            string  dir       = DataDefine.GetSavePath();
            // Uses the same directory and file name as Save, so Load and CallbackDecode can read
            // what this writes.
            string  file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());

            bool results = false;
            // When no MasterSaveLoadAsync instance exists, the callback reports false at once and
            // nothing is written.
            MasterSaveLoadAsync master_save_load = MasterSaveLoadAsync.GetInstance();
            if(master_save_load != null) {

                IEnumerator result_enum =
                    master_save_load.EasySaveAsync(dir, file_name, true, CallbackSaveAsync, delegate(bool r) {

                    // The writer's result is copied into results and handed to the caller after
                    // the coroutine finishes.
                    results = r;

                });
                yield return StartCoroutine(result_enum);

            } else {
                set_return_callback(results);
                yield break;
            }
            //-------------------------------------

            set_return_callback(results);
        }

        //レジュームのセーブコールバック
        public IEnumerator CallbackSaveAsync(Stream stream, Action<bool> set_return_callback) {

            // Writes the same layout as Save, in the same order, so the synchronous readers accept
            // either file.
            MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
            packer.Pack(stream, ManagerBase<TManager, TData>.SAVE_MAGIC);
            packer.Pack(stream, MasterVersion.ToString());
            packer.Pack(stream, Dictionary.Count.ToString());
            
            Stopwatch w = new Stopwatch();
            w.Start();

            foreach(KeyValuePair<string, TData> data in Dictionary) {

                packer.Pack(stream, data.Key);
                packer.Pack(stream, data.Value);
                
                // Once packing has taken longer than the budget, the coroutine yields a frame and
                // restarts the stopwatch, so a large table is spread across several frames.
                if(w.ElapsedMilliseconds > FRAME_NEXT_MSEC) {
                    yield return null;
                    w.Reset();
                    w.Start();
                }
            }
            
            
            set_return_callback(true);

            yield break;
        }

        /// <summary>
        /// Only pulls the saved bytes into memory through MasterSaveLoadAsync; no rows are built
        /// until Decode is called.
        /// </summary>
        public bool LoadBinary() {
            //読み込んだデータはバイナリのままオンメモリで保持するようにする。あんまりサイズの大きなデータは一度に読み込まないようにする
            //読み込んだバイナリは解凍メソッドで解凍して使用したいタイミングで中身を取得するようにする
            string file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            bool result = false;
            // IsReady is left false here because the rows are not decoded yet; Decode sets it.
            IsReady = false;
            MasterSaveLoadAsync master_save_load = MasterSaveLoadAsync.GetInstance();
            if(master_save_load != null) {

                result =
                    master_save_load.EasyLoadBinary(DataDefine.GetSavePath(), file_name);

            }
            return result;
        }
        
        /// <summary>
        /// Decodes the bytes previously loaded by LoadBinary, handing CallbackDecode to
        /// MasterSaveLoadAsync along with isNeed and id.
        /// </summary>
        public bool Decode(bool isNeed, int id=-1) {
            
            //中身をデコードする
            //中身が存在した場合はCallbackDecodeでデコードしてDictionaryに格納する
            //リストにしても、必ずすべてが必要になるとは限らないので以下のように
            //オブジェクトを持たせることでプログラムのならし中は必要になったタイミングを狙ってデコードできるようにする
            string file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            // Without a MasterSaveLoadAsync instance the call returns false and IsReady stays
            // false.
            bool result = false;
            IsReady = false;
            MasterSaveLoadAsync master_save_load = MasterSaveLoadAsync.GetInstance();
            if(master_save_load != null) {
                result =
                    master_save_load.EasyDecode(file_name, true, CallbackDecode, isNeed, id);

            }
            IsReady = result;
            return result;
        }
        
        /// <summary>
        /// Reads the same layout as Load. It also stores the version in SaveDataManager, and it
        /// chooses whether to skip the rows from isNeed instead of DataDefine.IsStayDB.
        /// </summary>
        public bool CallbackDecode(bool isNeed, int id, Stream stream) {

            // The downloaded stream is ignored here and the bundled table is used instead.
            if(m_UseApiDownloadLocalData)
            {
                LocalSetup();
                return true;
            }


            
            MsgPack.ObjectPacker unpacker    = new MsgPack.ObjectPacker();
            string businessMagic = (string)unpacker.Unpack(typeof(string), stream);
            if(businessMagic != ManagerBase<TManager, TData>.SAVE_MAGIC)
            {
                return false;//breakしていると、落ちないです。
            }
            //バージョンの代入
            string businessMajorVersionStr = (string)unpacker.Unpack(typeof(string), stream);
            int businessMajorVersion = int.Parse(businessMajorVersionStr);
            MasterVersion = businessMajorVersion;
            SaveDataManager.mInstance.SetMasterVersion(m_databaseName, MasterVersion);
            
            // For a specific id with isNeed false, only the version is recorded and the row part
            // of the stream is not read.
            if(id != -1 && !isNeed) {
                return true;
            }

            Dictionary<string, TData> tmp_dictionary = new Dictionary<string, TData>();

            string count_str = (string)unpacker.Unpack(typeof(string), stream);
            long count = long.Parse(count_str);

            for(long i = 0 ; i < count ; ++i) {

                string idnt = (string)unpacker.Unpack(typeof(string), stream);
                TData  data = (TData) unpacker.Unpack(typeof(TData), stream);
                // The packer fills the stored fields only; the row builds its derived state here.
                data.AfterSetup();

                tmp_dictionary.Add(idnt, data);

            }
            
            // The new table is swapped in only after all rows are read, as in Load.
            Dictionary = tmp_dictionary;
            
            AfterSetup();
            
            return true;
        }

        /// <summary>
        /// Reads a stored file whose first packed string is CSV text, builds the table from it at
        /// the given version, and on success saves the result under storage_path.
        /// </summary>
        public bool SetupFromEnc(string storage_path, string file_name, int version) {

            string enc_string = null;
            AssetDataManager.ReadFileDirect(storage_path, file_name, true, delegate(Stream stream) {
                MsgPack.ObjectPacker unpacker    = new MsgPack.ObjectPacker();
                bool result = false;
                // Streams shorter than 256 bytes are rejected and leave enc_string null, so the
                // method returns false without touching the table.
                if(stream.Length < 256) {
                    return result;
                }                
                
                enc_string = (string)unpacker.Unpack(typeof(string), stream);
                return true;
            });
            
            
            // Setup runs only when a string was unpacked, and Save runs only when Setup succeeded.
            if(enc_string != null && Setup(enc_string, version)) {
                
                //オトすまでが自分の責務
                Save(storage_path);
                return true;
                
            } else {
                return false;
            }
        }
        
        //初期化
        public void Clear() {

            // Leaves an empty table rather than null, so CheckDictionary does not try to reload
            // from the save file after this.
            Dictionary = new Dictionary<string, TData>();
            MasterVersion = 0;
            IsReady = false;
            
        }
        
        //ローカルのリソースからセットアップするときに使うけど、ローカルの中身をリセットするわけではない
        public void Reset() {

            // Unlike Clear, this leaves the table null, so the next CheckDictionary, AllData or
            // Get reloads it from the save file.
            if(Dictionary != null) {
                Dictionary.Clear();
                Dictionary = null;
            }
        }

        public virtual void LocalSetup() {

            // The resource path pairs DataDefine.RESOURCE_NAME with the same base name the save
            // file uses; Resources.Load returns null for a missing path, which localDataSetup
            // treats as failure.
            string path = ResourceManager.MakeResourcePath(DataDefine.RESOURCE_NAME, GetBaseNamePlus());
            object obj = Resources.Load(path);
            
            bool result = localDataSetup(obj);

            IsReady = true;
        }
        
        /// <summary>
        /// Turns a bundled TextAsset into a table: its bytes are decrypted with
        /// ResourceManager.Decrypt, the first packed string is unpacked as CSV text, and that text
        /// is passed to Setup.
        /// </summary>
        protected bool localDataSetup(object obj) {

            bool result = false;
            
            try {
                
                TextAsset asset = obj as TextAsset;
                // An object that is not a TextAsset, null included, gives false without an
                // exception.
                if(asset == null) {
                    return false;
                }
                
                byte[]    dec = asset.bytes;
                
                dec = ResourceManager.Decrypt(dec);
                
                //----------------------------------------
                
                Stream  stream = new MemoryStream(dec);
                MsgPack.ObjectPacker unpacker  = new MsgPack.ObjectPacker();
                // Decrypted data shorter than 256 bytes is rejected, using the same bound as
                // SetupFromEnc.
                if(stream.Length < 256) {
                    stream.Close();
                    return result;
                }                
                
                string  enc_str = (string)unpacker.Unpack(typeof(string), stream);
                
                // Setup catches its own errors and returns false, so the catch below only sees
                // errors from decrypting or unpacking.
                if(Setup(enc_str, ManagerBase<TManager, TData>.LOCAL_MASTER_VERASION) == true) {
                    result = true;
                }
                stream.Close();
                //----------------------------------------
                
            } catch(System.Exception e) {
                
                // Errors are rethrown with the manager name attached; Awake catches and reports
                // them.
                throw new System.Exception(managerName + " setup data fail.", e);
                
            }
            
            
            IsReady = result;
            return result;
        }

        //CSV解析後のテキストでリストを再構築
        public bool Setup(string text, int version) {

            bool result = false;
            int line_i = -1;
            try {

                //csv解析

                CsvReader.mCommentTokens = DEFAULT_COMMENTS;
                string[,] csv = CsvReader.Analyze(text);

                //ヘッダー解析
                
                Dictionary<string, TData> tmp_dictionary = new Dictionary<string, TData>();
                IDictionary col_dictionary = null;
                int    route_idnt = 0;
                
                for(line_i = DEFAULT_HEADER_LINE ; line_i < csv.GetLength(0) ; ++line_i) {
                    
                    //コメント解析
                    if(autoComment) {
                        string  comment = csv[line_i, 0];
                        //@が文字コードが若い
                        if(comment[0] == '@') {
                            continue;
                        }
                        //最初の行はヘッダーの列名をすみっこに放り込む
                        if(line_i == DEFAULT_HEADER_LINE) {
                            col_dictionary = new Dictionary<string, int>();
                            for(int col_i = 0 ; col_i < csv.GetLength(1) ; ++col_i) {
                                string  col_str = csv[line_i, col_i];
                                if(!string.IsNullOrEmpty(col_str)) {
                                    col_dictionary.Add(col_str, col_i);
                                }
                            }
                            continue;
                        }

                    }
                    
                    string idnt;
                    TData  data;
                    // The column map passed here is null when autoComment is off, so MakeData
                    // overrides must cope without column names.
                    MakeData(csv, line_i, col_dictionary, out idnt, out data); //派生先のメソッドでデータ生成
                    
                    // With no key member, MakeData must return an empty key and the row counter is
                    // used instead; a non-empty key is treated as an error.
                    if(autoIdnt == null) {
                        if(!string.IsNullOrEmpty(idnt)) {
                            throw new System.Exception("not empty idnt=[" + idnt + "]");
                        }
                        idnt = route_idnt.ToString();
                        route_idnt ++;
                    } else {
                        if(string.IsNullOrEmpty(idnt)) {
                            throw new System.Exception("empty idnt");
                        }
                        if(data == null) {
                            throw new System.Exception("empty data");
                        }
                    }
                    
                    // A repeated key aborts the whole Setup instead of overwriting the earlier
                    // row.
                    if(tmp_dictionary.ContainsKey(idnt)) {
                        throw new System.Exception("exist idnt=[" + idnt + "] data=" + data);
                    }
                    tmp_dictionary.Add(idnt, data);
                }
                
                // The table, the version and AfterSetup change only once every row has been
                // accepted.
                Dictionary = tmp_dictionary;
                MasterVersion = version;
                
                AfterSetup();
                
                result = true;
            } catch(System.Exception) {
                //CSVが空だと今の所、何もしないで問題が起きないっぽい
            }
            
            if(result && DataDefine.IsDumpAfterSetup) {
                DumpLog();
            }
            
            IsReady = result;
            return result;
        }        

        /// <summary>
        /// Follows the same rules as Setup but reports failure through the callback instead of a
        /// return value, and yields a frame when a parse step runs past 20 ms. Errors thrown by
        /// CsvReader.Analyze are not caught here.
        /// </summary>
        public IEnumerator SetupAsync(string text, int version, Action<bool> set_return_callback) {

            if(m_UseApiDownloadLocalData)
            {
                LocalSetup();
                set_return_callback(true);
                yield break;
            }


            bool result = false;
            int line_i = -1;

            //csv解析

            CsvReader.mCommentTokens = DEFAULT_COMMENTS;
            string[,] csv = CsvReader.Analyze(text);

            //ヘッダー解析
            
            Dictionary<string, TData> tmp_dictionary = new Dictionary<string, TData>();
            IDictionary col_dictionary = null;
            int    route_idnt = 0;
            Stopwatch w = new Stopwatch();
            w.Start();
            
            for(line_i = DEFAULT_HEADER_LINE ; line_i < csv.GetLength(0) ; ++line_i) {
                
                //コメント解析
                if(autoComment) {
                    // Unlike Setup, an empty first cell is checked before indexing and reported as
                    // a failure.
                    string  comment = csv[line_i, 0];
                    //@が文字コードが若い
                    if(string.IsNullOrEmpty(comment)) {
                        set_return_callback(false);
                        yield break;
                    }
                    if(comment[0] == '@') {
                        continue;
                    }
                    //最初の行はヘッダーの列名をすみっこに放り込む
                    if(line_i == DEFAULT_HEADER_LINE) {
                        col_dictionary = new Dictionary<string, int>();
                        for(int col_i = 0 ; col_i < csv.GetLength(1) ; ++col_i) {
                            string  col_str = csv[line_i, col_i];
                            if(!string.IsNullOrEmpty(col_str)) {
                                col_dictionary.Add(col_str, col_i);
                            }
                        }
                        continue;
                    }

                }
                
                string idnt = null;
                TData  data = null;
                bool made = false;
                // C# does not allow yield inside a try that has a catch, so MakeData's errors are
                // caught here and turned into the made flag, and the failure is reported outside
                // the try.
                try {
                    MakeData(csv, line_i, col_dictionary, out idnt, out data); //派生先のメソッドでデータ生成
                    made = true;
                } catch(System.Exception) {
                }
                if(!made) {
                    set_return_callback(false);
                    yield break;
                }
                
                if(autoIdnt == null) {
                    if(!string.IsNullOrEmpty(idnt)) {
                        set_return_callback(false);
                        yield break;
                    }
                    idnt = route_idnt.ToString();
                    route_idnt ++;
                } else {
                    if(string.IsNullOrEmpty(idnt)) {
                        set_return_callback(false);
                        yield break;
                    }
                    if(data == null) {
                        set_return_callback(false);
                        yield break;
                    }
                }
                
                if(tmp_dictionary.ContainsKey(idnt)) {
                    set_return_callback(false);
                    yield break;
                }
                tmp_dictionary.Add(idnt, data);
                
                // After more than 20 ms of rows, the coroutine gives the frame back and restarts
                // the stopwatch.
                if(w.ElapsedMilliseconds > 20) {
                    yield return null;
                    w.Reset();
                    w.Start();
                }
            }
            
            // As in Setup, the live table is replaced only after every row has passed.
            Dictionary = tmp_dictionary;
            MasterVersion = version;
            
            AfterSetup();
            
            result = true;
            
            if(result && DataDefine.IsDumpAfterSetup) {
                DumpLog();
            }
            
            IsReady = result;
            set_return_callback(result);
        }   

        //セーブしたデータの削除
        public void DeleteFile() {
            
            string  file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            
            // Directory and file name are joined by plain concatenation with no separator added;
            // FileExists builds the path the same way.
            string path = DataDefine.GetSavePath() + file_name;
            
            if(File.Exists(path)) {
                File.Delete(path);
            }
            
        }

        //セーブデータファイルが存在するかどうか
        public bool FileExists() {
            string  file_name = ResourceManager.MakeResourcePath(DataDefine.SAVE_NAME, GetBaseNamePlus());
            string path = DataDefine.GetSavePath() + file_name;
            
          return File.Exists(path);
        }

        //###ID###:IDを手動で設定したいときは、必ずこのメソッドをオーバーライドすること
        protected virtual void MakeData(string[,] csv, int line, IDictionary columnDic, out string idnt, out TData data) {

            // Default row builder: creates TData through its parameterless constructor, which may
            // be non-public, lets SetupData fill it from the CSV row, and then reads the key
            // member.
            Type type = typeof(TData);
            data = (TData)Activator.CreateInstance(type, true);
            data.SetupData(csv, line, columnDic);

            if(autoIdnt == null) {
                idnt = null; 
            } else {
                // Reads the field or property named autoIdnt and converts it to text; a missing
                // member or a null value throws, and Setup turns that into a failed setup.
                idnt = type.InvokeMember(autoIdnt,
                         BindingFlags.GetField | BindingFlags.GetProperty, null, data, null).ToString();                
            }
            
        }
        
        //新バージョンのマネージャーをLoad後やSetup後に必要な処理記述
        public virtual void AfterSetup() {
        }
        
        public void DumpLog() {
            Dictionary<string, TData> tmpDictionary = Dictionary;
            foreach(KeyValuePair<string, TData> value in tmpDictionary) {
            }
        }


        //風呂敷パターンと呼ばれる便利メソッド群。これによってシンプル且つあらゆる場所でデータの取得が可能なようにする

        public static Dictionary<string, TData>.KeyCollection AllIdnt {
            // Returns a live key view of the current table; after Load or Setup installs a new
            // dictionary, a view obtained earlier still refers to the old one.
            get {
                Dictionary<string, TData> tmpDictionary = GetInstance().CheckDictionary;
                return tmpDictionary.Keys;
            }
        }

        
        //配列で全部返す
        public static Dictionary<string, TData>.ValueCollection AllData {
            get {
                // Like AllIdnt, a live view of the current table that reloads from the save file
                // first if the table is null.
                Dictionary<string, TData> tmpDictionary = GetInstance().CheckDictionary;
                
                return tmpDictionary.Values;
            }
        }

        //クラス内で使用 ロード中にゲームが始まるとデータがnullになるのでフェイルセーフ 
        public Dictionary<string, TData>.ValueCollection FailSafeAllData {
            get {
                // Reloads from the save file when the table is null or empty, not only when it is
                // null as CheckDictionary does.
                Dictionary<string, TData> tmpDictionary = GetInstance().Dictionary;
                if(tmpDictionary == null || tmpDictionary.Count == 0 ) {
                    GetInstance().Load();
                    tmpDictionary = GetInstance().Dictionary;
                }
                return tmpDictionary.Values;
            }
        }

        //配列にコピーして返す
        public static TData[] AllDataToArray {
            get {
                Dictionary<string, TData> tmpDictionary = GetInstance().CheckDictionary;
                // Copies the values into a new array, so the result stays the same when the table
                // is replaced later.
                TData[] list = new TData[tmpDictionary.Values.Count];
                tmpDictionary.Values.CopyTo( list , 0);
                return list;
            }
        }
        
        //登録件数
        public static long Count {
            get {
                // Never triggers a load; a null table counts as zero rows.
                Dictionary<string, TData> tmpDictionary = GetInstance().Dictionary;
                if(tmpDictionary != null) {
                    return tmpDictionary.Count;
                }
                return 0;
            }
        }
        
        //検索メソッド群

        public static bool IsSetup() {
            // True only when at least one row is loaded; an empty or null table both give false,
            // and nothing is loaded.
            Dictionary<string, TData> tmpDictionary = GetInstance().Dictionary;
            
            if(tmpDictionary != null) {
                return (tmpDictionary.Count > 0);
            }
            return false;
        }

        public static bool ContainsId(string idnt) {
            
            Dictionary<string, TData> tmpDictionary;

            // The lazy reload happens only when SaveDataManager.Data exists; otherwise the raw
            // table is used without any reload.
            if(SaveDataManager.Data != null) {
                tmpDictionary = GetInstance().CheckDictionary;
            } else {
                tmpDictionary = GetInstance().Dictionary;
            }            
            return tmpDictionary.ContainsKey(idnt);
        }
        
        public static TData Get(string idnt) {
            
            Dictionary<string, TData> tmpDictionary = GetInstance().CheckDictionary;
            TData value;
            // A missing key leaves value at its default, so callers get null instead of an
            // exception.
            tmpDictionary.TryGetValue(idnt, out value);
            return value;
        }
        public static TData Get(int idnt) {
            // The number is matched as text: Get(12) looks up "12", which matches row-counter keys
            // or an id member that is stored as a number.
            return Get(idnt.ToString());
        }
        
        public static string GetDatabaseName() {
            return GetInstance().DatabaseName;
        }
        public static string GetSaveDataName() {
            return GetInstance().GetBaseNamePlus();
        }
        
        public static int GetMasterVersion() {
            return GetInstance().MasterVersion;
        }
        public static MasterVersion GetMasterVersionData() {
            // Pairs the table name with its current master version, as reported by the two getters
            // above.
            MasterVersion data = new MasterVersion(GetDatabaseName(), GetMasterVersion());
            return data;
        }
    }

}
