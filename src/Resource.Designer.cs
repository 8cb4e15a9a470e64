namespace MelviRix.Math {
    using System;
    
    
    /// <summary>
    ///   強類型資源類別，用於查詢當地語系化字串等等。
    /// </summary>
    // 這個類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具來產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // 利用 /str 選項，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   傳回此類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelviRix.Math.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，用於
        ///   使用此強類型資源類別的所有資源查閱。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查詢類似 Alarm Type 的當地語系化字串。
        /// </summary>
        public static string IDS_AlarmType {
            get {
                return ResourceManager.GetString("IDS_AlarmType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Alarm Value 的當地語系化字串。
        /// </summary>
        public static string IDS_AlarmValue {
            get {
                return ResourceManager.GetString("IDS_AlarmValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Available Ch 的當地語系化字串。
        /// </summary>
        public static string IDS_AvailableCh {
            get {
                return ResourceManager.GetString("IDS_AvailableCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Available Value 的當地語系化字串。
        /// </summary>
        public static string IDS_AvailableValue {
            get {
                return ResourceManager.GetString("IDS_AvailableValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Channel No 的當地語系化字串。
        /// </summary>
        public static string IDS_ChannelNo {
            get {
                return ResourceManager.GetString("IDS_ChannelNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Clear 的當地語系化字串。
        /// </summary>
        public static string IDS_Clear {
            get {
                return ResourceManager.GetString("IDS_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Const 的當地語系化字串。
        /// </summary>
        public static string IDS_Const {
            get {
                return ResourceManager.GetString("IDS_Const", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Copy 的當地語系化字串。
        /// </summary>
        public static string IDS_Copy {
            get {
                return ResourceManager.GetString("IDS_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Custom Expression 的當地語系化字串。
        /// </summary>
        public static string IDS_CustomExpression {
            get {
                return ResourceManager.GetString("IDS_CustomExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 DeciPos 的當地語系化字串。
        /// </summary>
        public static string IDS_DeciPos {
            get {
                return ResourceManager.GetString("IDS_DeciPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Description 的當地語系化字串。
        /// </summary>
        public static string IDS_Description {
            get {
                return ResourceManager.GetString("IDS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Expression 的當地語系化字串。
        /// </summary>
        public static string IDS_Expression {
            get {
                return ResourceManager.GetString("IDS_Expression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 FuncDes 的當地語系化字串。
        /// </summary>
        public static string IDS_FuncDes {
            get {
                return ResourceManager.GetString("IDS_FuncDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 FuncParam 的當地語系化字串。
        /// </summary>
        public static string IDS_FuncParam {
            get {
                return ResourceManager.GetString("IDS_FuncParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Increase 的當地語系化字串。
        /// </summary>
        public static string IDS_Increase {
            get {
                return ResourceManager.GetString("IDS_Increase", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Insert Function 的當地語系化字串。
        /// </summary>
        public static string IDS_InsertFunction {
            get {
                return ResourceManager.GetString("IDS_InsertFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Invalid Expression 的當地語系化字串。
        /// </summary>
        public static string IDS_InvalidExpression {
            get {
                return ResourceManager.GetString("IDS_InvalidExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 MathExpression 的當地語系化字串。
        /// </summary>
        public static string IDS_MathExpression {
            get {
                return ResourceManager.GetString("IDS_MathExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Max 的當地語系化字串。
        /// </summary>
        public static string IDS_Max {
            get {
                return ResourceManager.GetString("IDS_Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Min 的當地語系化字串。
        /// </summary>
        public static string IDS_Min {
            get {
                return ResourceManager.GetString("IDS_Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 No 的當地語系化字串。
        /// </summary>
        public static string IDS_No {
            get {
                return ResourceManager.GetString("IDS_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Param 的當地語系化字串。
        /// </summary>
        public static string IDS_Param {
            get {
                return ResourceManager.GetString("IDS_Param", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Select Function 的當地語系化字串。
        /// </summary>
        public static string IDS_SelectFunction {
            get {
                return ResourceManager.GetString("IDS_SelectFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Significant Digits 的當地語系化字串。
        /// </summary>
        public static string IDS_SignificantDigits {
            get {
                return ResourceManager.GetString("IDS_SignificantDigits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 TagComment 的當地語系化字串。
        /// </summary>
        public static string IDS_TagComment {
            get {
                return ResourceManager.GetString("IDS_TagComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 TagNo 的當地語系化字串。
        /// </summary>
        public static string IDS_TagNo {
            get {
                return ResourceManager.GetString("IDS_TagNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Unit 的當地語系化字串。
        /// </summary>
        public static string IDS_Unit {
            get {
                return ResourceManager.GetString("IDS_Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Use? 的當地語系化字串。
        /// </summary>
        public static string IDS_UseOrNot {
            get {
                return ResourceManager.GetString("IDS_UseOrNot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Value 的當地語系化字串。
        /// </summary>
        public static string IDS_Value {
            get {
                return ResourceManager.GetString("IDS_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Variable 的當地語系化字串。
        /// </summary>
        public static string IDS_Variable {
            get {
                return ResourceManager.GetString("IDS_Variable", resourceCulture);
            }
        }
    }
}
