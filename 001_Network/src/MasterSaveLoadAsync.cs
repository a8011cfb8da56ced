/*
 * Saves binary data to files and loads files back into memory for later parsing. EasySaveAsync is
 * a coroutine: a caller-supplied coroutine writes into a MemoryStream, the bytes are optionally
 * encoded with MasterSaveDataEncoder and written to path + filename, and the outcome goes to
 * set_return_callback. Loading takes two calls in order: EasyLoadBinary reads a file into
 * m_sourceDatas keyed by filename, then EasyDecode with the same filename takes those bytes out,
 * optionally decodes them and hands them to a parse callback. The instance is a lazily created
 * singleton on its own GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class MasterSaveLoadAsync : MonoBehaviour
{
        // 非同期処理セーブ先
    Dictionary<string,byte[] > m_sourceDatas = new Dictionary<string , byte[] >();

    #region Singleton
    private static MasterSaveLoadAsync m_instance = null;
    public static MasterSaveLoadAsync mInstance { get { return GetInstance(); } }

    /// <summary>
    /// The first call creates a GameObject named MasterSaveLoadAsync and passes it to
    /// CommonObject.Instance.Attach; later calls return the same component.
    /// </summary>
    public static MasterSaveLoadAsync GetInstance ()
    {
        if (m_instance == null){
            GameObject go = new GameObject ("MasterSaveLoadAsync");
            if (go != null){
                m_instance = go.AddComponent<MasterSaveLoadAsync>();
                CommonObject.Instance.Attach (m_instance.gameObject);
            }
        }
        return m_instance;
    }
    public void OnApplicationQuit ()
    {
        if (  m_instance  !=  null ){
            Destroy (m_instance);
        }
    }
    /// <summary>
    /// Only the current instance clears the static, so destroying a stray copy leaves the singleton
    /// reference intact.
    /// </summary>
    public void OnDestroy()
    {
        if( m_instance == this )
        {
            m_instance = null;
        }
    }
    #endregion
    /// <summary>
    /// Must run through StartCoroutine; set_return_callback is called exactly once, with false if
    /// the directory cannot be made, the inner callback reports false, or encoding or writing
    /// throws, and with true after a successful write.
    /// </summary>
    public IEnumerator EasySaveAsync( string  path , string  filename , bool encrypt , CallbackSaveAsync callback , Action<bool> set_return_callback )
    {
        bool is_error = false;

        // path is a directory and filename is appended without a separator, so path must end in
        // one.
        try{
            // ディレクトリ作成
            if( !Directory.Exists( path )){
                Directory.CreateDirectory( path );
            }
            // 保存データへのパス作成
            path = path + filename;
        }catch( Exception  e ){
            is_error = true;
        }
        if (is_error ) {
            set_return_callback( false );
        }else{
            // 非同期セーブ
            MemoryStream memStrm = new MemoryStream ();

            bool secode_callback_return = false;
            { // 一時データセーブ
                Action<bool> save_callback = (r)=>{ 
                    secode_callback_return = r;
                };
                // The inner coroutine fills memStrm and must report through save_callback before
                // it finishes, since the flag is checked right after.
                yield return StartCoroutine (callback( memStrm , save_callback ) );
                // ToArray below still returns the written bytes after the stream is closed.
                memStrm.Close ();
                if( !secode_callback_return ){
                    // 2nd callbackで失敗ならば中断
                    set_return_callback(false);
                    yield break;
                }
            }

            byte[] bytes = null;
            try{ 
                // メモリストリームからデータの取り出し
                bytes = memStrm.ToArray ();
                if( encrypt ){
                    // データの暗号化
                    bytes = MasterSaveDataEncoder.encode( bytes );
                }
                // ファイルストリームを取得
                is_error = true;
                // is_error is set before opening so that any exception from opening or writing
                // leaves it true; FileMode.Create replaces an existing file.
                using (Stream file_stream = File.Open (path, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
                    // ファイルへの書き込み
                    file_stream.Write (bytes, 0, bytes.Length);
                    file_stream.Close ();
                }
                is_error = false;
            }catch( Exception  e ){
                is_error=true;
            }
            if( is_error ){
                set_return_callback( false );
                yield break ;
            }

            // 正常 戻り値をセットして終わる
            set_return_callback( true );
        }
    }

    /// <summary>
    /// Returns false when the file is missing or reading fails; on success the bytes stay in
    /// m_sourceDatas until EasyDecode or ResetSourceDatas removes them.
    /// </summary>
    public bool EasyLoadBinary( string  path , string  filename )
    {
        bool is_error = false;
        try{
            path = path + filename;
            if( !File.Exists( path )){
                // ファイルが存在しない
                is_error = true;
            }
        }catch( Exception  e ){
            is_error = true;
        }
        // エラー発生時
        if (is_error ) {
            return false;
        }
        using (Stream file_stream = File.Open (path, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
            byte[] bin = null;
            try{
                MemoryStream memStrm = new MemoryStream ();
                // Reads in chunks of MSBW.MSBW_ReadBuffer_Size() bytes until Read returns 0 at the
                // end of the file.
                byte[] bytes = new byte[ MSBW.MSBW_ReadBuffer_Size() ];
                for (; true; ) {
                    int    work_size = file_stream.Read (bytes, 0, bytes.Length);
                    if (0 < work_size) {
                        memStrm.Write( bytes , 0 ,work_size );
                    } else {
                     break;
                    }
                }
                memStrm.Close ();
                bin = memStrm.ToArray();
                file_stream.Close ();
            }catch( Exception  e ){
                is_error=true;
            }
            if (is_error ) {
                return false;
            }
            try{
                // Keyed by filename alone, so the same file name in two directories shares one
                // slot.
                m_sourceDatas.Add( filename , bin );
            }catch( Exception e ){
                // If the name is already loaded, Add throws and the method still returns true,
                // keeping the earlier bytes.
                return true;
            }
        }
        return true;
    }
    public delegate IEnumerator CallbackSaveAsync( Stream  stream , Action<bool>  set_return_callback );
    /// <summary>
    /// Receives the caller's isNeed and id unchanged plus a stream over the decoded bytes, and
    /// returns whether parsing succeeded.
    /// </summary>
    public delegate bool CallbackDecode( bool  isNeed , int id , Stream  stream );

    /// <summary>
    /// マスターデータの展開
    /// IOs かつ 初期起動以外の場合は暗号化解除
    /// </summary>
    public bool EasyDecode( string  filename , bool decode , CallbackDecode callback , bool isNeed , int id)
    {
        byte[] bin = null;
        try{
            bin = m_sourceDatas[filename];
        }catch( Exception  e ){
            // A filename that was never loaded returns true without calling the callback.
            return true;
        }
        bool ret = false;

        // 暗号解除
        byte[] decode_bin =null;
        try{
            if( decode ){
                // ret is read right after decode returns, so only a result reported during that
                // call counts; otherwise ret stays false and the method returns false.
                MasterSaveDataEncoder.decode( bin , (_deco)=>{
                    decode_bin = _deco;
                } ,(_ret)=>{
                    ret=_ret;
                } );
                // 内部データの開放
                m_sourceDatas.Remove( filename );
            }else{
                decode_bin = bin;
                ret = true;
                // 内部データの開放
                m_sourceDatas.Remove( filename );
            }
        }catch( Exception  e ){
            // 内部データの開放
            m_sourceDatas.Remove( filename );

        }
        // The entry has been removed on every branch, so each loaded file can be decoded once; a
        // retry needs another EasyLoadBinary.
        if (!ret ) {
            return false;
        }
        {   // データ展開へ渡す
            MemoryStream m_decMemStrm = new MemoryStream( decode_bin );
            ret= callback(isNeed ,id ,  m_decMemStrm );
            m_decMemStrm.Close();

            if (!ret ) {
                // 解析失敗 データが壊れている
            }
        }
        // Returns the parse callback's result.
        return ret;
    }
    /// <summary>
    /// Drops every loaded file that has not been decoded yet.
    /// </summary>
    public void ResetSourceDatas(){
        m_sourceDatas.Clear();
    }
}
