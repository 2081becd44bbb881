/*
 * Holds the parameter names used when passing order and app data to the payment SDK: notify and
 * back URLs, app name and id, pass-through data, product and game order ids, signing keys, and
 * channel id.
 */
using UnityEngine;

//与SDK接口的常量
public class SDKUnityProtocolKeys {
			public static string NOTIFY_URL = "notify_url";                 //通知URL
			public static string BACK_URL = "back_url";                     //回调URL
			public static string APP_NAME = "app_name";                     //游戏名称
			public static string ATTACH_INFO = "attach_info";               //透传参数
			public static string PRODUCT_ID = "product_id";                 //商品ID
			public static string CP_ORDER_ID = "cp_order_id";               //游戏订单号
			public static string PRI_KEY = "private_key";                   //用cp的私钥对订单进行加密签名
			public static string PUB_KEY = "public_key";                    //用cp的公钥
			public static string CHANNEL_ID = "channel_id";                 //渠道ID
			public static string APP_ID = "app_id";                         //应用ID
}
