/*
 * Declares the reflection metadata and delegate shapes used when mapping objects to and from JSON.
 * PropertyMetadata records a member, whether it is a field or a property, and its type. The
 * exporter delegates write a value to a JsonWriter; the importer delegates convert an input into a
 * value. WrapperFactory creates IJsonWrapper instances. AccountType, declared outside the
 * namespace, numbers account kinds.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        /// <summary>
        /// Tells the mapper whether Info is a FieldInfo or a PropertyInfo.
        /// </summary>
        public bool IsField;
        public Type Type;
    }

    /// <summary>
    /// The internal forms take object, so typed generic delegates can be stored together behind one
    /// signature.
    /// </summary>
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public delegate IJsonWrapper WrapperFactory();
}

    public enum AccountType
    {
        /// <summary>
        /// 匿名帐号
        /// </summary>
        ANONYMOUS=0,

        /// <summary>
        /// 注册帐号
        /// </summary>
        REGISTERED=1,

        /// <summary>
        /// 新浪微博
        /// </summary>
        SINA_WEIBO = 2,

        /// <summary>
        /// 腾讯QQ
        /// </summary>
        QQ=3,

        /// <summary>
        /// 腾讯微博
        /// </summary>
        QQ_WEIBO=4,

        ND91=5,

        /// <summary>
        /// 预留第三方供应商类型begin 11
        /// </summary>
         TYPE1 = 11,
        /// <summary>
        /// Values run in order from 11 to 20; no member uses 6 through 10.
        /// </summary>
        TYPE2=12,
        TYPE3=13,
        TYPE4=14,
        TYPE5=15,
        TYPE6=16,
        TYPE7=17,
        TYPE8=18,
        TYPE9=19,
        TYPE10=20
        // 预留第三方供应商类型end 20
        
    }
