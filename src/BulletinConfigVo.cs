/*
 * Wraps one row of the "brocast" Lua config table, picked by id, and turns a shout protocol
 * message into bulletin text. Each property reads the table again through LuaConfigUtil on every
 * access, so nothing is cached. parseContent walks the message's detail list and asks the Lua
 * function c_genBulletinContent for each value's text. When Lua returns null it formats the value
 * locally, then puts the result into the content template.
 */
using System.Collections.Generic;

using Proto;

using LuaInterface;

public class BulletinConfigVo {
    /**
     * 配置表ID
     */
    private int id = 0;

    public BulletinConfigVo(int id) {
        this.id = id;
    }

    /**
     * 输出频道
     */
    public List<int> chatChanle {
        get {
            // Builds a new list on every read. The Lua array is 1-based, so indexes run from 1 to
            // the length reported for "type", and a zero length gives an empty list.
            List<int> ary = new List<int>();
            int chanleNum = LuaConfigUtil.getConfigLen("brocast", this.id, "type");
            for (int i = 1; i <= chanleNum; i++) {
                int chanleId = LuaConfigUtil.getConfigInt("brocast", this.id, "type", i);
                ary.Add(chanleId);
            }
            return ary;
        }
    }

    /**
     * 配置表输出html
     */
    public string content {
        get {
            return LuaConfigUtil.getConfigString("brocast", this.id, "content" );
        }
    }

    /**
     * 是否显示公告
     * 0不显示 1显示
     */
    public int notice {
        get {
            return LuaConfigUtil.getConfigInt("brocast", this.id, "notice" );
        }
    }

    /**
     * 优先级 9级别最高
     */
    public int priority {
        get {
            return LuaConfigUtil.getConfigInt("brocast", this.id, "priority" );
        }
    }

    /**
     * 显示次数
     * 1没广播 其它按频道算次数
     * 需程序判断的
     */
    public int times {
        get {
            int temp = LuaConfigUtil.getConfigInt("brocast", this.id, "times" );
            // A configured 0 is read as 1, so times 0 gives 1 and times 3 stays 3.
            return temp == 0 ? 1 : temp;
        }
    }

    /**
     * 处理参数的函数
     * 如生成道具链接……
     * 暂时用不着
     */
    public string functionStr {
        get {
            return LuaConfigUtil.getConfigString("brocast", this.id, "functionStr" );
        }
    }

    public string parseContent(Proto80200006 msg) {
        string ret = content;

        // Detail i fills placeholder i in the template; with no details the content comes back
        // unchanged.
        for (int i = 0; i < msg.shout_detail_list.Count; i++) {
            ProtoShoutDetail sd = msg.shout_detail_list[i];

			{
				// The Lua function is fetched for each detail and released by Dispose after the
				// switch, before any fallback runs.
				LuaFunction callback = LuaManager.getInstance().getFuntion("c_genBulletinContent");
				string result = null;
				// parse_type picks what is sent to Lua: 1 and 5 pass single_value as an int, 2
				// passes single_id as text, 3 passes single_content, and 4 passes the link from
				// getRoleName.
				switch(sd.parse_type)
				{
					case 1:
						{
							result = callback.Invoke<int, int, int, string>(this.id, i, sd.single_value);
							break;	
						}
					case 2:
						{
							result = callback.Invoke<int, int, string, string>(this.id, i, sd.single_id + "");
							break;
						}
					case 3:
						{
							result = callback.Invoke<int, int, string, string>(this.id, i, sd.single_content);
							break;	
						}
					case 4:
						{
							result = callback.Invoke<int, int, string, string>(this.id, i, getRoleName(sd));
							break;
						}
					case 5:
						{
							result = callback.Invoke<int, int, int, string>(this.id, i, sd.single_value);
							break;
						}
				}
				callback.Dispose();

				// A null from Lua, or a parse_type outside 1 to 5, lands here, and unknown types
				// end as an empty string. For example, type 1 with single_value 500 and a null Lua
				// result gives "500".
				if (result == null) {
					result = "";
					switch(sd.parse_type)
					{
						case 1:	{ result = getInt(sd);break ;}
						case 2:	{ result = getInt64(sd);break ;}
						case 3:	{ result = getString(sd);break ;}
						case 4:	{ result = getRoleName(sd);break ;}
						case 5:	{ result = getItem(sd);break ;}
					}
				}

				string replaceStr = LanUtil.StringProfile("{", i.ToString(), "}");
				// Replace swaps every occurrence of the token, and later rounds run over text that
				// has already been substituted.
				ret = ret.Replace(replaceStr, result);
			}
        }
        return ret;
    }

    private string getInt(ProtoShoutDetail value) {
        return value.single_value.ToString();
    }

    private string getInt64(ProtoShoutDetail value) {
        return value.single_id.ToString();
    }

    private string getString(ProtoShoutDetail value) {
        return value.single_content;
    }

    private string getRoleName(ProtoShoutDetail value) {
        return "[url=playerClick_" + value.role_info.role_id + "][u]" +  value.role_info.role_name + "[/u][-]";
    }

    private string getItem(ProtoShoutDetail value) {
        ToolVO tv = MoreUtil.getVoById(value.single_value);
        return "[u]" + tv.colorName + "[/u]";
    }
}
