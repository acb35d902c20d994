/*
 * Carries an event id and named parameters of any type in one dictionary, which both constructors
 * create. AddParam writes a parameter and GetParam reads it by name. GetParam returns null for an
 * unknown name, which looks the same as a stored null, so use HasParam to test presence.
 */
using System.Collections.Generic;

namespace CyraNia
{
    //事件的实体类
    public class CEvent
    {
        EGameEvent eventId;
        Dictionary<string, object> paramList; //参数的列表 

        public CEvent()
        {
            paramList = new Dictionary<string, object>();
        }

        public CEvent(EGameEvent id)
        {
            eventId = id;
	        paramList = new Dictionary<string, object>();
        }

          // 获取事件id  
        public EGameEvent GetEventId()
        {
            return eventId;
        }

        //添加参数 
        public void AddParam(string name, object value)
        {
            // The indexer overwrites an existing value with the same name instead of throwing.
            paramList[name] = value;
        }

       //获取参数
        public object GetParam(string name)
        {
            if (paramList.ContainsKey(name))
            {
                return paramList[name];
            }
            return null;
        }
        
        //根据名字判定是否包含参数
        public bool HasParam(string name)
        {
            if (paramList.ContainsKey(name))
            {
                return true;
            }
            return false;
        }
        
        //获取参数个数 
        public int GetParamCount()
        {
            return paramList.Count;
        }
        
        //获取参数名列表
        public Dictionary<string, object> GetParamList()
        {
            // Returns the live dictionary, so changes the caller makes alter this event's
            // parameters.
            return paramList;
        }

    }
}
