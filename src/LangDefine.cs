/*
 * Supplies UI strings by integer key from a table that is built once, on the first lookup, for the
 * language chosen by CommonUtil.lanType. Types 1, 2 and 4 each get their own table, and any other
 * value falls through to the default table at the end. Some entries also depend on
 * CommonUtil.isApplePlatform.
 */
using System.Collections.Generic;

public class LangDefine
{
	/// <summary>
	/// Returns null for keys the table lacks. For example, key 16 exists only in type 2 and the
	/// default table, so type 1 or 4 yields null. Because the table is built only once, a later
	/// change of lanType or platform has no effect.
	/// </summary>
	public static string getValue(int v){
		if(dic == null){
			initDic ();
		}

		if (!dic.ContainsKey (v))
			return null;

		return dic[v];
	}

	static Dictionary<int,string> dic;
	static List<string> _tipsList;

	static void initDic(){
		dic = new Dictionary<int,string>();

		if(CommonUtil.lanType == 1){
			dic[1] = "예";
			dic[2] = "아니요";
			// {1} is a placeholder that the caller fills in, and the bracketed hex tag closed by
			// [-] colors the text it encloses.
			dic[3] = "[00FF00]{1}[-]다운로드가 필요합니다. 진행하시겠습니까?";
			dic[4] = "서버연결 실패";
			dic[5] = "다시연결";
			dic[6] = "【다시연결】을 눌러주세요";
			dic[7] = "새로운 버전이 있습니다. 업데이트 하시겠습니까?";
			dic[8] = "아니요";
			dic[9] = "아니요";
			dic[10] = "아니요";
			dic[11] = "아니요";
			// In this table the platform choice covers only keys 12 and 13; keys 14 and 15 are the
			// same on every platform.
			if(CommonUtil.isApplePlatform){
				dic[12] = "게임 입장중...";
				dic[13] = "게임 입장중...";
			}else{
				dic[12] = "업데이트 중...{1}%";
				dic[13] = "리소스 검사 중...";
			}
			dic[14] = "인터넷 연결을 확인해 주세요";
			dic[15] = "리소스 검사 중...";
			// Each language branch returns here so that the default assignments below do not
			// overwrite its entries.
			return;
		}
		if(CommonUtil.lanType == 2){
			dic[1] = "確認";
			dic[2] = "取消";
			dic[3] = "需要下載[00FF00]{1}[-]資源，是否繼續？";
			dic[4] = "連接伺服器失敗";
			dic[5] = "重連";
			dic[6] = "您與伺服器斷開連接了，請點擊【重連】\u00A0嘗試一次";
			dic[7] = "發現新版本,是否下載更新新版本?";
			dic[8] = "取消";
			dic[9] = "取消";
			dic[10] = "取消";
			dic[11] = "取消";
			if(CommonUtil.isApplePlatform){
				dic[12] = "正在進入游戲，請耐心等待。。。。";
				dic[13] = "正在進入游戲，請耐心等待。。。。";
				dic[14] = "您已斷開連接，請檢查您的網絡是否正常，並嘗試重新連接";
				dic[15] = "正在進入游戲，請耐心等待。。。。";
			}else{
				dic[12] = "資源更新...{1}%";
				dic[13] = "檢查資源更新...";
				dic[14] = "更新出了問題,\u00A0請檢查網路連接,\u00A0或者尋求客服幫助";
				dic[15] = "解壓資源{1}%(不消耗流量)";
			}
			dic[16] = "獲取服務器列表失敗，請檢查網路連接,\u00A0或者尋求客服幫助";
			return;
		}
		if(CommonUtil.lanType == 4){
			dic[1] = "Xác nhận";
			dic[2] = "Hủy";
			dic[3] = "Cần tải [00FF00]{1}[-], tiếp tục?";
			dic[4] = "Liên kết server thất bại";
			dic[5] = "Liên kết lại";
			dic[6] = "Đứt liên kết, bấm [Liên kết lại]";
			dic[7] = "Phát hiện phiên bản mới, tải update không?";
			dic[8] = "Hủy";
			dic[9] = "Hủy";
			dic[10] = "Hủy";
			dic[11] = "Hủy";
			if(CommonUtil.isApplePlatform){
				dic[12] = "Đang vào game, hãy đợi...";
				dic[13] = "Đang vào game, hãy đợi...";
				dic[14] = "Đã đứt liên kết, hãy kiểm tra mạng và thử lại";
				dic[15] = "Đang vào game, hãy đợi...";
			}else{
				dic[12] = "Tài nguyên update...{1}%";
				dic[13] = "Kiểm tra update...";
				dic[14] = "Update lỗi, hãy kiểm tra liên kết mạng, hoặc liên lạc CSKH";
				dic[15] = "Giải nén tài nguyên {1}%(Không tốn lưu lượng)";
			}
			return;
		}
		dic[1] = "确认";
		dic[2] = "取消";
		dic[3] = "需要下载[00FF00]{1}[-]资源，是否继续？";
		dic[4] = "连接服务器失败";
		dic[5] = "重连";
		dic[6] = "您与服务器断开连接了，请点击【重连】 尝试一次";
		dic[7] = "发现新版本,是否下载更新新版本?";
		dic[8] = "取消";
		dic[9] = "取消";
		dic[10] = "取消";
		dic[11] = "取消";
		if(CommonUtil.isApplePlatform){
			dic[12] = "正在进入游戏，请耐心等待。。。。";
			dic[13] = "正在进入游戏，请耐心等待。。。。";
			dic[14] = "您已断开连接，请检查您的网络是否正常，并尝试重新连接";
			dic[15] = "正在进入游戏，请耐心等待。。。。";
		}else{
			dic[12] = "资源更新...{1}%";
			dic[13] = "检查资源更新...";
			dic[14] = "更新出了问题, 请检查网络连接, 或者寻求客服帮助";
			dic[15] = "解压资源{1}%(不消耗流量)";
		}
		dic[16] = "获取服务器列表失败，请检查网络连接, 或者寻求客服帮助";
	}
}
