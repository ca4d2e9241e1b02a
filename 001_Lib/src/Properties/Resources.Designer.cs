namespace Lib.Properties {
        
        /// <summary>
        ///   Yerelleştirilmiş dizeleri eşlemek gibi işlemleri gerçekleştirmek için, türü güçlü olarak belirlenmiş bir kaynak sınıfı.
        /// </summary>
        // Bu sınıf ResGen veya Visual Studio gibi bir araç kullanılarak StronglyTypedResourceBuilder
        // sınıfından otomatik olarak oluşturuldu.
        // Üye eklemek veya kaldırmak için bir .ResX dosyasını düzenleyin, ardından /str seçeneği ile
        // ResGen öğesini yeniden çalıştırın veya VS projenizi oluşturun.
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal class Resources {
            
            private static global::System.Resources.ResourceManager resourceMan;
            
            private static global::System.Globalization.CultureInfo resourceCulture;
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources() {
            }

            /// <summary>
            ///   Bu sınıf tarafından kullanılan önbelleğe alınmış ResourceManager örneğini döndürür.
            /// </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager {
                get {
                    if (object.ReferenceEquals(resourceMan, null)) {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lib.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }
            
            /// <summary>
            ///   Bu güçlü türdeki kaynak sınıfını kullanarak tüm kaynak aramaları için şu anki iş parçacığının CurrentUICulture özelliğini geçersiz kılar.
            /// </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture {
                get {
                    return resourceCulture;
                }
                set {
                    resourceCulture = value;
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap agt_action_fail {
                get {
                    object obj = ResourceManager.GetObject("agt_action_fail", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap agt_stop {
                get {
                    object obj = ResourceManager.GetObject("agt_stop", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap Alert {
                get {
                    object obj = ResourceManager.GetObject("Alert", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap apply {
                get {
                    object obj = ResourceManager.GetObject("apply", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap attention {
                get {
                    object obj = ResourceManager.GetObject("attention", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap correct {
                get {
                    object obj = ResourceManager.GetObject("correct", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap error2 {
                get {
                    object obj = ResourceManager.GetObject("error2", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            /// <summary>
            ///  System.Drawing.Bitmap türünde yerelleştirilmiş bir kaynak arar.
            /// </summary>
            internal static System.Drawing.Bitmap quest {
                get {
                    object obj = ResourceManager.GetObject("quest", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }
}
