// Stand-in of the game's server: the one player it knows, kept in memory. It is not the real
// server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LocalServer
{
	/// <summary>
	/// The player's state as decoded JSON (dictionaries, lists, long, double, string, bool), seeded
	/// from player.json. Its top-level keys carry the names of the reply keys that return them
	/// ("user", "user_footballers", "user_teams", "user_item_stacks", …), and their entries carry
	/// the field names of the client's reply classes, so a reply hands them on as they are. Keys
	/// that only the server reads: "registered", "gacha_pool", "next_id", "random_seed",
	/// "abroad_ticket_item_id", "trade_ticket_item_id", "points_recovered_at".
	/// </summary>
	public sealed class PlayerState
	{
		private readonly Dictionary<string, object> m_root;
		private readonly Random m_random;

		private PlayerState(Dictionary<string, object> root)
		{
			m_root = root;
			m_random = new Random((int)Long(m_root, "random_seed"));
		}

		public static PlayerState Load(string path)
		{
			Dictionary<string, object> root = MiniJSON.Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>;
			if (root == null)
			{
				throw new InvalidDataException("not a JSON object: " + path);
			}
			return new PlayerState(root);
		}

		/// <summary>The top-level value of key, or null.</summary>
		public object this[string key]
		{
			get { object value; return m_root.TryGetValue(key, out value) ? value : null; }
			set { m_root[key] = value; }
		}

		/// <summary>The user block (UserData fields).</summary>
		public IDictionary User { get { return (IDictionary)this["user"]; } }

		/// <summary>True once the client has created its user (create_dummy_user).</summary>
		public bool Registered
		{
			get { return this["registered"] is bool && (bool)this["registered"]; }
			set { this["registered"] = value; }
		}

		/// <summary>The list at key, made empty when missing.</summary>
		public List<object> List(string key)
		{
			List<object> list = this[key] as List<object>;
			if (list == null)
			{
				list = new List<object>();
				this[key] = list;
			}
			return list;
		}

		/// <summary>A fresh id for a new footballer or box entry.</summary>
		public long NextId()
		{
			long id = Long(m_root, "next_id");
			m_root["next_id"] = id + 1;
			return id;
		}

		/// <summary>A number in [0, max), from the seeded sequence (the same draws every run).</summary>
		public int Random(int max)
		{
			return m_random.Next(max);
		}

		/// <summary>The entry of list whose field key equals value (as a number), or null.</summary>
		public static IDictionary Find(List<object> list, string key, long value)
		{
			foreach (object entry in list)
			{
				IDictionary dic = entry as IDictionary;
				if (dic != null && dic.Contains(key) && Long(dic, key) == value)
				{
					return dic;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds cnt (may be negative) to the stack of an item in user_item_stacks; a stack that
		/// reaches 0 is removed. False when there is not enough.
		/// </summary>
		public bool AddItem(long itemId, long cnt, long category)
		{
			List<object> stacks = List("user_item_stacks");
			IDictionary stack = Find(stacks, "item_id", itemId);
			long have = stack == null ? 0 : Long(stack, "cnt");
			if (have + cnt < 0)
			{
				return false;
			}
			if (stack == null)
			{
				stack = new Dictionary<string, object> { { "item_id", itemId }, { "category", category }, { "cnt", 0L } };
				stacks.Add(stack);
			}
			stack["cnt"] = have + cnt;
			if (have + cnt == 0)
			{
				stacks.Remove(stack);
			}
			return true;
		}

		/// <summary>
		/// Adds cnt (may be negative) to a number field of the user. False when it would go below 0.
		/// </summary>
		public bool AddUser(string field, long cnt)
		{
			long have = Long(User, field);
			if (have + cnt < 0)
			{
				return false;
			}
			User[field] = have + cnt;
			return true;
		}

		//------------------------------------------------------------------------------
		// Reading decoded JSON
		//------------------------------------------------------------------------------

		/// <summary>dic[key] as a number; 0 when missing, null or not a number.</summary>
		public static long Long(IDictionary dic, string key)
		{
			if (dic == null || !dic.Contains(key) || dic[key] == null)
			{
				return 0;
			}
			object value = dic[key];
			if (value is string)
			{
				long parsed;
				return long.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? parsed : 0;
			}
			if (value is bool)
			{
				return (bool)value ? 1 : 0;
			}
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		/// <summary>dic[key] as a list; a JSON text holding a list is decoded. Null when missing.</summary>
		public static List<object> ListOf(IDictionary dic, string key)
		{
			if (dic == null || !dic.Contains(key))
			{
				return null;
			}
			object value = dic[key];
			if (value is string)
			{
				value = MiniJSON.Json.Deserialize((string)value);
			}
			return value as List<object>;
		}
	}
}
