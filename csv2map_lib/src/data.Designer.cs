namespace csv2map_lib {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class data {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal data() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("csv2map_lib.data", typeof(data).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string dxfFut {
            get {
                return ResourceManager.GetString("dxfFut", resourceCulture);
            }
        }

        internal static string dxfHed {
            get {
                return ResourceManager.GetString("dxfHed", resourceCulture);
            }
        }

        internal static string cdlDimensions {
            get {
                return ResourceManager.GetString("cdlDimensions", resourceCulture);
            }
        }

        internal static string cdlMaxallDimensions {
            get {
                return ResourceManager.GetString("cdlMaxallDimensions", resourceCulture);
            }
        }

        internal static string cdlVariables {
            get {
                return ResourceManager.GetString("cdlVariables", resourceCulture);
            }
        }

        internal static string cdlMaxallVariables {
            get {
                return ResourceManager.GetString("cdlMaxallVariables", resourceCulture);
            }
        }

        internal static string cldGlobalAttributes {
            get {
                return ResourceManager.GetString("cldGlobalAttributes", resourceCulture);
            }
        }

        internal static string cldMaxallGlobalAttributes {
            get {
                return ResourceManager.GetString("cldMaxallGlobalAttributes", resourceCulture);
            }
        }
    }
}
