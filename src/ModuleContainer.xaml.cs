/*
 * Hosts a navigation control whose configured views make up one module area, and keeps two static
 * registries shared by all instances. The first maps module keys to containers and is filled when
 * ModuleKey is set. The second maps linked keys to lists of container and navigation-key entries
 * and is filled by AddNavigationConfig. Static methods look containers up, strip navigation
 * configs from pooled or linked containers, and drop registry entries. Each instance subscribes to
 * two messenger messages on construction, so one broadcast reaches every live container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Wpf.Control;
using System.Wpf.Control.XlyControls;
using GalaSoft.MvvmLight.Messaging;
using DORREVEX.DF.Domain.Messages;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// ModuleContainer.xaml 的交互逻辑
    /// </summary>
    public partial class ModuleContainer : UserControl
    {
        public ModuleContainer()
        {
            InitializeComponent();
            // The recipient is this instance but the handler is static, so with several containers
            // constructed, one ClearViewDatasMessage runs ClearViewDatas once per container, each
            // run sweeping the same linked pool.
            Messenger.Default.Register<ClearViewDatasMessage>(this, d => ClearViewDatas());
            // Device removal goes to the instance Clear overload that takes the message, not to
            // the static parameterless Clear.
            Messenger.Default.Register<RemoveDeviceMessage>(this, Clear);
        }

        /// <summary>
        /// Per-instance lock taken only by the device-removal handler, so overlapping removal
        /// messages do not sweep this container's views at the same time; the static pools are
        /// guarded by locking the dictionaries themselves.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// 处理模块删除时，其所索引的视图内容的清除
        /// </summary>
        private void Clear(RemoveDeviceMessage d)
        {
            lock (_lockObject)
            {
                if (navigation.NavigationConfigs.Any())
                {
                    navigation.NavigationConfigs.ForEach(p =>
                        {
                            // Only views deriving from BaseUserControl get DeleteDatas; other
                            // views and the configs themselves stay in place, so the navigation is
                            // unchanged after a device is removed.
                            if (p.View is BaseUserControl )
                            {
                                ((BaseUserControl)p.View).DeleteDatas();
                            }
                        });
                }

            }
        }

        #region Nav Manage ModuleContainer Action

        /// <summary>
        /// Exposes the navigation control so callers can work on this container's configs directly.
        /// </summary>
        public XlyNavigation GetNavigation()
        {
            return this.navigation;
        }

        /// <summary>
        /// 添加导航关联
        /// </summary>
        public void AddNavigationConfig(string linkedKey, XlyNavigationConfig config)
        {
            // The config is added to the navigation outside the linked-pool lock; calling this
            // twice with the same config adds it twice and records two linked entries.
            navigation.NavigationConfigs.Add(config);

            lock (_LinkedPool)
            {
                // First use of a linked key creates its list and later calls append, so one key
                // can gather entries from several containers: two containers each adding under key
                // K give GetLinkedInfos(K) two entries.
                if (!_LinkedPool.ContainsKey(linkedKey))
                {
                    _LinkedPool.Add(linkedKey, new List<ModuleContainerLinkedInfo>()); 
                }

                var v = _LinkedPool[linkedKey];

                // Only the config's NavigationKey is stored, not the config, together with a
                // reference to this container, which keeps the container reachable until
                // ClearLinked empties the pool.
                v.Add(new ModuleContainerLinkedInfo()
                    {
                        LinkedKey = linkedKey,
                        ModuleContainer = this,
                        NavigationKey = config.NavigationKey,
                    });
                  
            }
        }

        #endregion

        #region Static ModuleContainer Action

        #region Dependency Setting

        #region ModuleKey Setting

        /// <summary>
        /// Registers the container in the static pool whenever ModuleKey changes. The first
        /// container to claim a key keeps it, since an existing key is left untouched. Changing the
        /// key later adds a second entry without removing the old one.
        /// </summary>
        public static readonly DependencyProperty ModuleKeyProperty = DependencyProperty.Register("ModuleKey", typeof(string), typeof(ModuleContainer), new UIPropertyMetadata(null, (o, e) =>
        {
            var v = e.NewValue.ToSafeString();
            if (!_Pool.ContainsKey(v))
            {
                lock (_Pool)
                {
                    _Pool.Add(v, o as ModuleContainer);
                }
            }
        }));

        public string ModuleKey
        {
            get { return (string)GetValue(ModuleKeyProperty); }
            set { SetValue(ModuleKeyProperty, value); }
        }

        #endregion

        #region Pool Setting

        /// <summary>
        /// Static registry from module key to container, shared by every instance; entries leave it
        /// only through ClearModuleContainer.
        /// </summary>
        private static Dictionary<string, ModuleContainer> _Pool = new Dictionary<string, ModuleContainer>();

        /// <summary>
        /// 获  ModuleContainer
        /// </summary>
        public static ModuleContainer GetContainer(string moduleKey)
        {
            // Returns null for an unknown key instead of throwing, so callers must check the
            // result.
            if (_Pool.ContainsKey(moduleKey))
            {
                return _Pool[moduleKey];
            }

            return null;
        }

        #endregion

        #region Navigation Linked Setting

        /// <summary>
        /// Static registry from linked key to the entries AddNavigationConfig recorded;
        /// ClearViewDatas walks it to find which containers to empty.
        /// </summary>
        private static Dictionary<string, List<ModuleContainerLinkedInfo>> _LinkedPool = new Dictionary<string, List<ModuleContainerLinkedInfo>>();


        public static List<ModuleContainerLinkedInfo> GetLinkedInfos(string linkedKey)
        {
            // Hands back the stored list itself, so changes a caller makes to it show up in the
            // pool; returns null for an unknown key.
            if (_LinkedPool.ContainsKey(linkedKey)) return _LinkedPool[linkedKey];
            return null;
        }


        #endregion

        #endregion


        #region Clear Setting

        /// <summary>
        /// 清空关联
        /// </summary>
        public static void ClearLinked()
        {
            lock (_LinkedPool)
            {
                // Drops all link entries but leaves every container's navigation configs and the
                // module pool untouched.
                _LinkedPool.Clear();
            }
        }

        /// <summary>
        /// 清空模块ModuleContainer
        /// </summary>
        public static void Clear()
        {
            lock (_Pool) //清空模块容器导航
            {
                foreach (var item in _Pool)
                {
                    // Empties the navigation of every pooled container with no exceptions, unlike
                    // the overload that takes keys to keep.
                    item.Value.navigation.Clear();
                }
            }
        }

        public static void ClearViewDatas()
        {
            lock (_LinkedPool)
            {
                // Linked keys whose containers survive a view-data clear: the main left navigation
                // and the four file preview areas.
                var unClearKeys = new List<string>() 
                {   "MainLeftNavigation"
                  
                    , ModuleContainerToken.FilePreview_Text
                    , ModuleContainerToken.FilePreview_Hex
                     , ModuleContainerToken.FilePreview_Preview
                    , ModuleContainerToken.FilePreview_Detail
                };

                foreach (var item in _LinkedPool)
                {
                    if (unClearKeys.Contains(item.Key)) continue;

                    item.Value.ForEach(p =>
                        {
                            // Clears every config of the linked container, not just the one whose
                            // NavigationKey the entry recorded. A container linked under both a
                            // kept key and another key is still emptied through the other key.
                            p.ModuleContainer.navigation.NavigationConfigs.ForEach(c =>
                            {
                                p.ModuleContainer.navigation.RemoveConfig(c.NavigationKey);

                                // Nulling View and ViewModel on the config objects releases them
                                // even if some other holder still references the config.
                                c.View = null;
                                c.ViewModel = null;
                            });
                        });
                }

            }
         
        }

        /// <summary>
        /// 从池中移除模块容器
        /// </summary>
        public static void ClearModuleContainer(IEnumerable<string> keys)
        {
            lock (_Pool)
            {
                foreach (var item in keys)
                {
                    // Keys not in the pool are skipped. Entries in the linked pool are not
                    // touched, so GetLinkedInfos can still return a container removed here.
                    if (_Pool.ContainsKey(item))
                    {
                        _Pool.Remove(item); 
                    }
                }
            }
        }

        /// <summary>
        /// Clear模块的导航配置
        /// </summary>
        public static void Clear(IEnumerable<string> unClearKey)
        {
            lock (_Pool) //清空模块容器导航
            {
                foreach (var item in _Pool)
                {
                    // Pooled containers whose module key is in unClearKey keep their navigation.
                    // Contains scans the sequence once per pooled container when the argument is a
                    // plain enumerable.
                    if (unClearKey.Contains(item.Key)) continue;

                    item.Value.navigation.Clear();
                }
            }
        }


        #endregion

        #endregion


        #region  Background  Fill Setting
  
        /// <summary>
        /// 浮标遮罩容器背景颜色
        /// </summary>
        public static readonly DependencyProperty FloatingBackgroundProperty = DependencyProperty.Register("FloatingBackground", typeof(Brush), typeof(ModuleContainer), new UIPropertyMetadata());
        /// <summary>
        /// 浮标遮罩容器背景颜色
        /// </summary>
        public Brush FloatingBackground
        {
            // No default brush is registered, so this reads null until assigned.
            get { return (Brush)GetValue(FloatingBackgroundProperty); }
            set { SetValue(FloatingBackgroundProperty, value); }
        }

        /// <summary>
        /// 浮标遮罩容器背景透明度
        /// </summary>
        public static readonly DependencyProperty FloatingBackgroundOpacityProperty = DependencyProperty.Register("FloatingBackgroundOpacity", typeof(double), typeof(ModuleContainer), new UIPropertyMetadata(0.0));
        /// <summary>
        /// 浮标遮罩容器背景透明度
        /// </summary>
        public double FloatingBackgroundOpacity
        {
            // Reads 0.0 from the registration metadata until a value is set.
            get { return (double)GetValue(FloatingBackgroundOpacityProperty); }
            set { SetValue(FloatingBackgroundOpacityProperty, value); }
        }



        #endregion
    }


    public static partial class ModuleContainerToken
    {
        #region Device DeviceConnection Detection 

        /// <summary>
        /// String keys whose values equal their constant names; they serve as module or linked keys
        /// for the pools above, as the file preview tokens do in the keep list of ClearViewDatas.
        /// </summary>
        public const string DeviceConnectionDetection_Detect = "DeviceConnectionDetection_Detect";

        public const string DeviceConnectionDetection_Preview = "DeviceConnectionDetection_Preview";
        public const string DeviceConnectionDetection_Result = "DeviceConnectionDetection_Result";

        #endregion

        #region FileProgress

        /// <summary>
        /// 预留刷写界面
        /// </summary>
        public const string FileProgress_Reserved = "FileProgress_Reserved";
        /// <summary>
        /// 预留刷写定制界面
        /// </summary>
        public const string FileProgress_ReservedCustomized = "FileProgress_ReservedCustomized";
        /// <summary>
        /// 预留刷写定制界面  助力自行车刷写
        /// </summary>
        public const string FileProgress_ReservedCustomized2 = "FileProgress_ReservedCustomized2";

        /// <summary>
        /// 详细列表刷写界面
        /// </summary>
        public const string FileProgress_DetailList = "FileProgress_DetailList";

        #endregion

        #region File

        #region File Progress

        /// <summary>
        /// 证书导入
        /// </summary>
        public const string Certificate_Import = "Certificate_Import";
        /// <summary>
        /// 密钥导入
        /// </summary>
        public const string Certificate_Secret_Import = "Certificate_Secret_Import";

        #endregion
        #endregion
        #region Save


        #region Single Save

        /// <summary>
        /// 新建单独ECU的Assembly界面
        /// </summary>
        public const string Create_ECU_Assembly = "Create_ECU_Assembly";
        /// <summary>
        /// 从VSM生成ECU Assembly
        /// </summary>
        public const string ECU_Assembly_Import_From_VSM = "ECU_Assembly_Import_From_VSM";
        /// <summary>
        /// 从数据表生成ECU Assembly
        /// </summary>
        public const string ECU_Assembly_Import_From_Data = "ECU_Assembly_Import_From_Data";


        public const string ECU_Assembly_Setting = "ECU_Assembly_Setting";


        public const string ECU_Assembly_Rule_Calc = "ECU_Assembly_Rule_Calc";

        #endregion

        #region ECU Setting
        public const string ECU_Server_Manage = "ECU_Server_Manage";
        
        public const string ECU_Service_Manage = "ECU_Service_Manage";
        public const string ECU_Datagram2_Manage = "ECU_Datagram2_Manage";
        public const string ECU_UnlockHub_Manage = "ECU_UnlockHub_Manage";
        public const string ECU_UnlockAlg_Manage = "ECU_UnlockAlg_Manage";
        public const string ECU_Unlock_Manage = "ECU_Unlock_Manage";
        public const string ECU_Rule_Manage = "ECU_Rule_Manage";
        public const string ECU_DTC_Manage = "ECU_DTC_Manage";        
        #endregion


        #region Vdx Setting

        public const string Vdx_Datagram_Manage = "Vdx_Datagram_Manage";

        #endregion

        #region Security Setting

        #region Hub
        /// <summary>
        /// 密钥中心管理
        /// </summary>
        public const string Certification_UnlockHub_Manage = "Certification_UnlockHub_Manage";
        /// <summary>
        /// 安全算法管理
        /// </summary>
        public const string Certification_UnlockAlg_Manage = "Certification_UnlockAlg_Manage";
        /// <summary>
        /// 解锁起密/执密汇总
        /// </summary>
        public const string Certification_Unlock_Manage = "Certification_Unlock_Manage";
        #endregion

        #region CertchainHub

        /// <summary>
        /// 证书链中心管理
        /// </summary>
        public const string Certchain_Hub_Management = "Certchain_Hub_Management";
        
        #endregion

 

        #endregion

        #region Job Setting

        /// <summary>
        /// 传输算法管理
        /// </summary>
        public const string Job_Datatransdealer_Manage = "Job_Datatransdealer_Manage";

        #endregion

        #region Dtc Setting

        /// <summary>
        /// 系统DTC码
        /// </summary>
        public const string Dtc_Sys_Manage = "Dtc_Sys_Manage";
        /// <summary>
        /// OBD
        /// </summary>
        public const string Dtc_Obd_Manage = "Dtc_Obd_Manage";
        /// <summary>
        /// DTC代码定义
        /// </summary>
        public const string Dtc_Definition_Manage = "Dtc_Definition_Manage";
        /// <summary>
        /// DTC事件定义
        /// </summary>
        public const string Dtc_Event_Manage = "Dtc_Event_Manage"; 
       

        #endregion

        #endregion
    }
}
