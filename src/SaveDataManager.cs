/*
 * Saves objects to BinaryFormatter files named after a key under the persistent data path, either
 * plain or encrypted with Rijndael. Every save and load builds a formatter with a Vector3
 * surrogate so Unity vectors can be serialized. The encrypted file holds the 32-byte key first,
 * then the ciphertext, then the 16-byte IV, and the loader cuts the file at those same offsets.
 * Loads return null when the file is missing or deserialization fails, and saves return false on a
 * caught failure.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.IO;

public class SaveDataManager : GenericSingletonClass<SaveDataManager> {
	public static bool SaveEncryptData<T>(T saveData) where T : class {
		// Uses the runtime type name rather than T, so an instance of a type named PlayerData is
		// written to PlayerData.bin.
		return SaveEncryptData<T>(saveData, saveData.GetType().Name);
	}
	
	public static bool SaveEncryptData<T>(T saveData, string fileName) where T : class {
		BinaryFormatter formatter = new BinaryFormatter();
		
		SurrogateSelector surrogateSelector = new SurrogateSelector();
		
		Vector3SerializationSurrogate v3SS = new Vector3SerializationSurrogate();
		
		// Registering the surrogate for all streaming context states makes it apply whatever
		// context the formatter uses.
		surrogateSelector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), v3SS);
		
		formatter.SurrogateSelector = surrogateSelector;
		
		RijndaelManaged RMCrypto = new RijndaelManaged();
		// A new random key and IV are made on every save and stored in the file itself, which is
		// how LoadEncryptData can decrypt it later.
		RMCrypto.GenerateKey();
		RMCrypto.GenerateIV();
		
		ICryptoTransform rmCrypto = RMCrypto.CreateEncryptor(RMCrypto.Key,RMCrypto.IV);
		
		try {
			byte[] s_Data = null;
			using (MemoryStream sMS = new MemoryStream())
			{
				formatter.Serialize(sMS, saveData);
				
				s_Data = sMS.ToArray();
			}
			
			if (s_Data!=null) {
				
				using (MemoryStream ms = new MemoryStream()) {
					
					using (CryptoStream cs = new CryptoStream(ms, rmCrypto, CryptoStreamMode.Write)) {
						
						// The key must go in before any ciphertext so that it sits at offset 0;
						// the CryptoStream then writes after it, from offset 32.
						ms.Position=0;
						ms.Write(RMCrypto.Key,0,32);
						
						cs.Write(s_Data, 0, s_Data.Length);
						
						// The final padded block has to be flushed before the IV is appended, or
						// that block would land after the IV.
						cs.FlushFinalBlock();
						
						// For example, 100 serialized bytes pad to 112, so the IV starts at offset
						// 32 + 112 = 144 and the file is 160 bytes.
						ms.Position = ms.Length;
						ms.Write(RMCrypto.IV ,0, 16);
						
						ms.Position = 0;
						// FileMode.Create replaces any earlier save with the same name.
						using (FileStream fs = new FileStream(GetSavePath(fileName), FileMode.Create, FileAccess.Write)) {
							ms.WriteTo(fs);
						}
					}
				}
			}
		}
		catch (System.Exception e) {
			// Any serialization, crypto or file error in the try is logged and reported as false.
			Debug.Log(e);
			return false;
		}
		
		return true;
	}
	
	public static T LoadEncryptData<T>(string name) where T : class {
		
		if (!DoesSaveDataExist(name)) {
			return (T) null;
		}
		
		BinaryFormatter formatter = new BinaryFormatter();
		T res= (T) null;
		
		SurrogateSelector surrogateSelector = new SurrogateSelector();
		
		Vector3SerializationSurrogate v3SS = new Vector3SerializationSurrogate();
		
		surrogateSelector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), v3SS);
		
		formatter.SurrogateSelector = surrogateSelector;
		
		using (FileStream fs = new FileStream(GetSavePath(name), FileMode.Open, FileAccess.Read )) {
			
			byte[] Key = new byte[32];
			byte[] IV = new byte[16];
			
			fs.Position = 0;
			// These offsets mirror SaveEncryptData: the key is at 0, the IV is in the last 16
			// bytes, and the ciphertext lies between them.
			fs.Read(Key,0,32);
			
			fs.Position = fs.Length - 16;
			fs.Read(IV,0,16);
			
			// The ciphertext length is the file length minus 48; for a 160-byte file that is 112
			// bytes.
			byte[] EncryptedBuffer =  new byte[fs.Length - 32  - 16];
			
			MemoryStream ms = new MemoryStream();
			
			fs.Position =32;
			fs.Read(EncryptedBuffer, 0, EncryptedBuffer.Length);
			
			
			ms.Write(EncryptedBuffer, 0, EncryptedBuffer.Length);
			ms.Position=0;
			
			RijndaelManaged RMCrypto = new RijndaelManaged();
			// The default block size of a new RijndaelManaged takes the 16-byte IV, and the
			// 32-byte key read above sets the key size.
			ICryptoTransform rmCrypto = RMCrypto.CreateDecryptor(Key,IV);		
			
			using (CryptoStream cs = new CryptoStream(ms, rmCrypto, CryptoStreamMode.Read)) {
				
				// Only errors raised while decrypting and deserializing return null here; errors
				// opening or reading the file, or creating the decryptor, reach the caller.
				try {
					res = (T)formatter.Deserialize(cs);
					cs.Close();
					ms.Close();
					fs.Close();
					fs.Dispose();
					
					return res;
				}
				catch (System.Exception e) {
					Debug.Log( e );
					return (T) null;
				}
			}
		}
	}
	
	
	
	//---------------->>>>> Non-encrypted
	public static bool SaveData<T>(T saveData) where T : class {
		// This variant has no file-name overload, so the file is always named after the runtime
		// type.
		BinaryFormatter formatter = new BinaryFormatter();
		Debug.Log (saveData.GetType().Name);
		SurrogateSelector surrogateSelector = new SurrogateSelector();
		
		Vector3SerializationSurrogate v3SS = new Vector3SerializationSurrogate();
		
		surrogateSelector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), v3SS);
		
		formatter.SurrogateSelector = surrogateSelector;
		
		
		// Only Serialize is inside the try, so a failure to open the file is thrown to the caller
		// instead of returning false.
		using (FileStream fs = new FileStream(GetSavePath(saveData.GetType().Name), FileMode.Create, FileAccess.Write)) {
			
			try {
				formatter.Serialize(fs, saveData);
				fs.Close();
				fs.Dispose();
				
				Debug.Log (saveData.GetType().Name + " Saved");
			}
			catch (System.Exception e) {
				Debug.Log(e);
				return false;
			}
			
			
		}
		
		return true;
	}
	
	/// <summary>
	/// name must match the type name that SaveData used, for example
	/// LoadData&lt;PlayerData&gt;("PlayerData").
	/// </summary>
	public static T LoadData<T>(string name) where T : class {
		
		if (!DoesSaveDataExist(name)) {
			return (T) null;
		}
		
		BinaryFormatter formatter = new BinaryFormatter();
		T res= (T) null;
		
		SurrogateSelector surrogateSelector = new SurrogateSelector();
		
		Vector3SerializationSurrogate v3SS = new Vector3SerializationSurrogate();
		
		surrogateSelector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), v3SS);
		
		formatter.SurrogateSelector = surrogateSelector;
		
		using (FileStream fs = new FileStream(GetSavePath(name), FileMode.Open, FileAccess.Read )) {
			
			try {
				res = (T)formatter.Deserialize(fs);
				fs.Close();
				fs.Dispose();
				
				Debug.Log (name + " Load");
				return res;
			}
			catch (System.Exception e) {
				Debug.Log(e);
				return (T) null;
			}
			
			
		}
		
		
	}
	
	/// <summary>
	/// Returns false only if File.Delete throws; deleting a file that does not exist does not
	/// throw, so that case returns true.
	/// </summary>
	public static bool DeleteSaveData(string name) {
		try {
			System.IO.File.Delete(GetSavePath(name));
		}
		catch (System.Exception ) {
			return false;
		}
		
		return true;
	}
	
	public static bool DoesSaveDataExist(string name) {
		return System.IO.File.Exists(GetSavePath(name));
	}
	
	private static string GetSavePath(string name) {
		// For example, the name "Save" maps to Save.bin inside Application.persistentDataPath.
		return System.IO.Path.Combine(Application.persistentDataPath, name + ".bin");  
	}
}
