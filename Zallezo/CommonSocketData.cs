/*
 * Wraps one socket message: header id, sequence uid, platform and an untyped payload that getData
 * casts back to the expected type.
 */
using System;

using Zallezo;


namespace Zallezo
{
	public class CommonSocketData
	{
		public int id;//header id
		public int uid; /* シーケンスID */
		public int platform; /* 送るプラットフォーム */
		public object data;
		public Type dataType;
		
		/// <summary>
		/// タイムアウトを利用するかどうか
		/// </summary>
		public bool bidirectional = true;


		public CommonSocketData()
		{
			
		}
		
		public CommonSocketData(int id , int uid, object data,bool useTimeout=true)
		{
			this.id = id;
			this.uid = uid;
			this.data = data;
			this.bidirectional = useTimeout;
		}
		
		//リクエストやレスポンスを受け取る時のデータの受け取り先を明確にするために、
		//こういうメソッドにする
		public T getData<T>()
		{
			// Direct cast: a payload of another type throws InvalidCastException.
			return (T)data;
		}


	}
}
