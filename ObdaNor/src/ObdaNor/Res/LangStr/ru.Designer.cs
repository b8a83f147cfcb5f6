namespace ObdaNor.Res.LangStr {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ru() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObdaNor.Res.LangStr.ru", typeof(ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Cancel.
        /// </summary>
        internal static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exit.
        /// </summary>
        internal static string btnExit {
            get {
                return ResourceManager.GetString("btnExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OK.
        /// </summary>
        internal static string btnOK {
            get {
                return ResourceManager.GetString("btnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на All rights reserved..
        /// </summary>
        internal static string Label_Company {
            get {
                return ResourceManager.GetString("Label_Company", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Smart Projector Driver.
        /// </summary>
        internal static string Label_SoftwareName {
            get {
                return ResourceManager.GetString("Label_SoftwareName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Version.
        /// </summary>
        internal static string Label_Version {
            get {
                return ResourceManager.GetString("Label_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на About.
        /// </summary>
        internal static string Menu_About {
            get {
                return ResourceManager.GetString("Menu_About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Auto Calibration.
        /// </summary>
        internal static string Menu_AutoCalibration {
            get {
                return ResourceManager.GetString("Menu_AutoCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic calibration fail, please perform manual calibration。.
        /// </summary>
        internal static string Menu_AutoCalibrationFail {
            get {
                return ResourceManager.GetString("Menu_AutoCalibrationFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This function is only for existing finding failure devices, the recalibration will delete the original calibration, please carefully operation。.
        /// </summary>
        internal static string Menu_AutoCalibrationInfo {
            get {
                return ResourceManager.GetString("Menu_AutoCalibrationInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Calibration.
        /// </summary>
        internal static string Menu_Calibration {
            get {
                return ResourceManager.GetString("Menu_Calibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device calibration.
        /// </summary>
        internal static string Menu_DeviceCalibration {
            get {
                return ResourceManager.GetString("Menu_DeviceCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exit.
        /// </summary>
        internal static string Menu_Exit {
            get {
                return ResourceManager.GetString("Menu_Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Maintenance & Setting.
        /// </summary>
        internal static string Menu_installation {
            get {
                return ResourceManager.GetString("Menu_installation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Preview.
        /// </summary>
        internal static string Menu_Preview {
            get {
                return ResourceManager.GetString("Menu_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Re-calibration.
        /// </summary>
        internal static string Menu_ReCalibration {
            get {
                return ResourceManager.GetString("Menu_ReCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Touch Calibration.
        /// </summary>
        internal static string Menu_SysSetting {
            get {
                return ResourceManager.GetString("Menu_SysSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recommend you reset default in the preview settings tool&quot;system&quot;tab, before real-time calibration, enable the system light source, and in any environment, on the calibration results by touching the screen experience.  If the touch is not available, press &quot;ctrl&quot;+&quot;M&quot; reset the system touch interface, then you can calicate again..
        /// </summary>
        internal static string Msg_BeforeResetDefault {
            get {
                return ResourceManager.GetString("Msg_BeforeResetDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Calibration.
        /// </summary>
        internal static string Msg_Calibration {
            get {
                return ResourceManager.GetString("Msg_Calibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Calibration completion, automatic save and restart to take effect:.
        /// </summary>
        internal static string Msg_CalibrationFinish {
            get {
                return ResourceManager.GetString("Msg_CalibrationFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CD/DVD-ROM.
        /// </summary>
        internal static string Msg_CDROM {
            get {
                return ResourceManager.GetString("Msg_CDROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CD/DVD-ROM.
        /// </summary>
        internal static string Msg_CDUpdate {
            get {
                return ResourceManager.GetString("Msg_CDUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Will check the operating system and the computer configuration.
        /// </summary>
        internal static string Msg_check_environment {
            get {
                return ResourceManager.GetString("Msg_check_environment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Detection.
        /// </summary>
        internal static string Msg_Detect {
            get {
                return ResourceManager.GetString("Msg_Detect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Page down.
        /// </summary>
        internal static string Msg_DownPage {
            get {
                return ResourceManager.GetString("Msg_DownPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        internal static string Msg_Error {
            get {
                return ResourceManager.GetString("Msg_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Will automatically create a new software settings.
        /// </summary>
        internal static string Msg_InstallInfo {
            get {
                return ResourceManager.GetString("Msg_InstallInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Direction.
        /// </summary>
        internal static string Msg_LaserDirection {
            get {
                return ResourceManager.GetString("Msg_LaserDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exit.
        /// </summary>
        internal static string Msg_LaserExit {
            get {
                return ResourceManager.GetString("Msg_LaserExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Purpose.
        /// </summary>
        internal static string Msg_LaserPurpose {
            get {
                return ResourceManager.GetString("Msg_LaserPurpose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mode:.
        /// </summary>
        internal static string Msg_Mode {
            get {
                return ResourceManager.GetString("Msg_Mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mouse.
        /// </summary>
        internal static string Msg_Mouse {
            get {
                return ResourceManager.GetString("Msg_Mouse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Active area.
        /// </summary>
        internal static string Msg_New_ActiveArea {
            get {
                return ResourceManager.GetString("Msg_New_ActiveArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Auto.
        /// </summary>
        internal static string Msg_New_Auto {
            get {
                return ResourceManager.GetString("Msg_New_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic setting fail, use default settings. .
        /// </summary>
        internal static string Msg_New_AutoActiveArea {
            get {
                return ResourceManager.GetString("Msg_New_AutoActiveArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic setting fail.
        /// </summary>
        internal static string Msg_New_AutoCaliFail {
            get {
                return ResourceManager.GetString("Msg_New_AutoCaliFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic setting fail, use default settings.
        /// </summary>
        internal static string Msg_New_AutoMaskFail {
            get {
                return ResourceManager.GetString("Msg_New_AutoMaskFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Default.
        /// </summary>
        internal static string Msg_New_Default {
            get {
                return ResourceManager.GetString("Msg_New_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First time enabling laser.
        /// </summary>
        internal static string Msg_New_FirstTime {
            get {
                return ResourceManager.GetString("Msg_New_FirstTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Laser beam must adjusted to 10cm high.
        /// </summary>
        internal static string Msg_New_LaserBeamAdjust {
            get {
                return ResourceManager.GetString("Msg_New_LaserBeamAdjust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Laser extends 1 micron, beam width increased.
        /// </summary>
        internal static string Msg_New_Laserlong {
            get {
                return ResourceManager.GetString("Msg_New_Laserlong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level.
        /// </summary>
        internal static string Msg_New_Level {
            get {
                return ResourceManager.GetString("Msg_New_Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Light spot.
        /// </summary>
        internal static string Msg_New_LightPoint {
            get {
                return ResourceManager.GetString("Msg_New_LightPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Manual.
        /// </summary>
        internal static string Msg_New_Manual {
            get {
                return ResourceManager.GetString("Msg_New_Manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning:.
        /// </summary>
        internal static string Msg_New_MMS1 {
            get {
                return ResourceManager.GetString("Msg_New_MMS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Do not use JD5 removable cursor pen tips, otherwise the set can not be accurate.
        ///If the pen tip wear it may be that the tip is not tight or not tip.
        /// </summary>
        internal static string Msg_New_MMS2 {
            get {
                return ResourceManager.GetString("Msg_New_MMS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This application scenario requires a higher power laser pen (standard only use 10mW laser pen)，otherwise the laser can not find the cursor.
        /// </summary>
        internal static string Msg_New_MMS3 {
            get {
                return ResourceManager.GetString("Msg_New_MMS3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1. You can try to tip of 7 times instead of the PEN 2. Try a little higher sensitivity.
        /// </summary>
        internal static string Msg_New_MMS4 {
            get {
                return ResourceManager.GetString("Msg_New_MMS4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Bright Mode.
        /// </summary>
        internal static string Msg_New_mode_Bright {
            get {
                return ResourceManager.GetString("Msg_New_mode_Bright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dim Mode.
        /// </summary>
        internal static string Msg_New_mode_Dim {
            get {
                return ResourceManager.GetString("Msg_New_mode_Dim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please select a mode.
        /// </summary>
        internal static string Msg_New_mode_selection {
            get {
                return ResourceManager.GetString("Msg_New_mode_selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System is calibrating. When you need to calibration.
        /// </summary>
        internal static string Msg_New_Process {
            get {
                return ResourceManager.GetString("Msg_New_Process", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please re-plug the device.
        /// </summary>
        internal static string Msg_New_Replug {
            get {
                return ResourceManager.GetString("Msg_New_Replug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level.
        /// </summary>
        internal static string Msg_New_Sensitivity {
            get {
                return ResourceManager.GetString("Msg_New_Sensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From CD/DVD-ROM.
        /// </summary>
        internal static string Msg_NewFromCDROM {
            get {
                return ResourceManager.GetString("Msg_NewFromCDROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NG.
        /// </summary>
        internal static string Msg_NG {
            get {
                return ResourceManager.GetString("Msg_NG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OFF.
        /// </summary>
        internal static string Msg_OFF {
            get {
                return ResourceManager.GetString("Msg_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ON.
        /// </summary>
        internal static string Msg_ON {
            get {
                return ResourceManager.GetString("Msg_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Install the protective lens of the projector opening after connecting to the computer.
        /// </summary>
        internal static string Msg_OpenSlider {
            get {
                return ResourceManager.GetString("Msg_OpenSlider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Acceptable.
        /// </summary>
        internal static string Msg_P2Accept {
            get {
                return ResourceManager.GetString("Msg_P2Accept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Try to increase Level.
        /// </summary>
        internal static string Msg_P2AcceptHigh {
            get {
                return ResourceManager.GetString("Msg_P2AcceptHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please select a more dim environment to calibration.
        /// </summary>
        internal static string Msg_P2CCLaser {
            get {
                return ResourceManager.GetString("Msg_P2CCLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The laser can be detected.
        /// </summary>
        internal static string Msg_P2CLaser {
            get {
                return ResourceManager.GetString("Msg_P2CLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Standard.
        /// </summary>
        internal static string Msg_P2Good {
            get {
                return ResourceManager.GetString("Msg_P2Good", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Counter clockwise adjust the screw.
        /// </summary>
        internal static string Msg_P2Screw {
            get {
                return ResourceManager.GetString("Msg_P2Screw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level too high.
        /// </summary>
        internal static string Msg_P2TooHigh {
            get {
                return ResourceManager.GetString("Msg_P2TooHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level too low.
        /// </summary>
        internal static string Msg_P2TooLow {
            get {
                return ResourceManager.GetString("Msg_P2TooLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There is a background light interference, should improve Level level, when laser with the increase in light spot becomes stable.
        /// </summary>
        internal static string Msg_P3Halo {
            get {
                return ResourceManager.GetString("Msg_P3Halo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level setting good.
        /// </summary>
        internal static string Msg_P3HaloGood {
            get {
                return ResourceManager.GetString("Msg_P3HaloGood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The blue light recognition normal.
        /// </summary>
        internal static string Msg_P3HaloNo {
            get {
                return ResourceManager.GetString("Msg_P3HaloNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1、This area promote invalid.
        ///2、Temporarily disable the software touch function.
        /// </summary>
        internal static string Msg_richTextBox_Warrning1 {
            get {
                return ResourceManager.GetString("Msg_richTextBox_Warrning1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1、Select mode after run calibration from the &quot;tool - touch calibration&quot;.
        ///2、Please retake their seat different angles.
        ///3、Please close Tuzhong meeting role.
        ///4、Please ensure that no light on the projector lens cover, computer mouse, please use the touch pen.
        /// </summary>
        internal static string Msg_richTextBox_Warrning2 {
            get {
                return ResourceManager.GetString("Msg_richTextBox_Warrning2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Is running.
        /// </summary>
        internal static string Msg_Running {
            get {
                return ResourceManager.GetString("Msg_Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Setting.
        /// </summary>
        internal static string Msg_Setting {
            get {
                return ResourceManager.GetString("Msg_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Level.
        /// </summary>
        internal static string Msg_Slider {
            get {
                return ResourceManager.GetString("Msg_Slider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exit.
        /// </summary>
        internal static string Msg_terminate {
            get {
                return ResourceManager.GetString("Msg_terminate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Touch.
        /// </summary>
        internal static string Msg_Touch {
            get {
                return ResourceManager.GetString("Msg_Touch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Touch function.
        /// </summary>
        internal static string Msg_Touchfunction {
            get {
                return ResourceManager.GetString("Msg_Touchfunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на In total 12 areas.
        ///When a mouse click on the yellow area, the touch will recover.
        ///Software touch chose same areas, software touch function reserved to do this calibration.
        /// </summary>
        internal static string Msg_TouchOFFInfo {
            get {
                return ResourceManager.GetString("Msg_TouchOFFInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Page up.
        /// </summary>
        internal static string Msg_UpPage {
            get {
                return ResourceManager.GetString("Msg_UpPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not support.
        /// </summary>
        internal static string SP12800600NoSupport {
            get {
                return ResourceManager.GetString("SP12800600NoSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic setting complete.
        /// </summary>
        internal static string SP12AutoComplete {
            get {
                return ResourceManager.GetString("SP12AutoComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Detect interference on the projector screen, the projected area setting failure, please clean up the projector screen.
        /// </summary>
        internal static string SP12AutoMaskFailInfo {
            get {
                return ResourceManager.GetString("SP12AutoMaskFailInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Projected area.
        /// </summary>
        internal static string SP12AutoProcess1 {
            get {
                return ResourceManager.GetString("SP12AutoProcess1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на White field calibration.
        /// </summary>
        internal static string SP12AutoProcess2 {
            get {
                return ResourceManager.GetString("SP12AutoProcess2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Green field calibration.
        /// </summary>
        internal static string SP12AutoProcess3 {
            get {
                return ResourceManager.GetString("SP12AutoProcess3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Close.
        /// </summary>
        internal static string SP12Close {
            get {
                return ResourceManager.GetString("SP12Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Firmware version.
        /// </summary>
        internal static string SP12FW_Version {
            get {
                return ResourceManager.GetString("SP12FW_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Installation guide.
        /// </summary>
        internal static string SP12InstallGuide {
            get {
                return ResourceManager.GetString("SP12InstallGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Infrared light source.
        /// </summary>
        internal static string SP12IRLight {
            get {
                return ResourceManager.GetString("SP12IRLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Select the language in the right side menu.
        /// </summary>
        internal static string SP12Langs {
            get {
                return ResourceManager.GetString("SP12Langs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Support both infrared and laser touch.
        /// </summary>
        internal static string SP12LPinuse {
            get {
                return ResourceManager.GetString("SP12LPinuse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на On-line.
        /// </summary>
        internal static string SP12OnLine {
            get {
                return ResourceManager.GetString("SP12OnLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pen switch.
        /// </summary>
        internal static string SP12PenMode {
            get {
                return ResourceManager.GetString("SP12PenMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Installation successful.
        /// </summary>
        internal static string SP12SoftinstallOK {
            get {
                return ResourceManager.GetString("SP12SoftinstallOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Initial state.
        /// </summary>
        internal static string SP12Start {
            get {
                return ResourceManager.GetString("SP12Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CN:
        ///EN:.
        /// </summary>
        internal static string SP12Step1 {
            get {
                return ResourceManager.GetString("SP12Step1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check the connection after the cable end of the projector and the port of the projector to seat the cable to make sure it does not loose and does not lack and be takeled.
        /// </summary>
        internal static string SP12Step11 {
            get {
                return ResourceManager.GetString("SP12Step11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check the connection after the cable end of the projector and the port of the PC to seat the cable to make sure it does not loose and does not lack and be takeled.
        /// </summary>
        internal static string SP12Step12 {
            get {
                return ResourceManager.GetString("SP12Step12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CN:。
        ///EN:.
        /// </summary>
        internal static string SP12Step2 {
            get {
                return ResourceManager.GetString("SP12Step2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на If automatic step fails, please check if the below 3 lights are normal. If the setting fails, please clean the projected area and does not project other signals outside of the projected area. 
        ///EN:
        /// </summary>
        internal static string SP12Step3 {
            get {
                return ResourceManager.GetString("SP12Step3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на If restart fails, press mouse left key on the desktop to see if it comes back (the cursor indication means that the touch driver is normal. It needs to notice that if the mouse left key works and it’s mouse-type is different from OS’s default type, when users reinstall the intact operating system, this software should be installed again).
        /// </summary>
        internal static string SP12Step31 {
            get {
                return ResourceManager.GetString("SP12Step31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check sensitivity level, increase the Level if the effect on the screen is too weak.
        /// </summary>
        internal static string SP12Step32 {
            get {
                return ResourceManager.GetString("SP12Step32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Choose night or dim or bright mode according to the on-site environment.
        /// </summary>
        internal static string SP12Step33 {
            get {
                return ResourceManager.GetString("SP12Step33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reduce the number of touch points on the same time. Try not to use laser pen. 
        ///Try to use Active Pen or increase sensitivity level.
        /// </summary>
        internal static string SP12Step34 {
            get {
                return ResourceManager.GetString("SP12Step34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CN:
        ///EN:.
        /// </summary>
        internal static string SP12Step4 {
            get {
                return ResourceManager.GetString("SP12Step4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can check the firmware version.
        /// </summary>
        internal static string SP12Step41 {
            get {
                return ResourceManager.GetString("SP12Step41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на If all above steps are done, the device still cannot be touched, please contact the local agent/distributor.
        /// </summary>
        internal static string SP12Step42 {
            get {
                return ResourceManager.GetString("SP12Step42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Touch type.
        /// </summary>
        internal static string SP12TouchMode {
            get {
                return ResourceManager.GetString("SP12TouchMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Troubleshooting.
        /// </summary>
        internal static string SP12TroubleView {
            get {
                return ResourceManager.GetString("SP12TroubleView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Visible light.
        /// </summary>
        internal static string SP12VisibleLight {
            get {
                return ResourceManager.GetString("SP12VisibleLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Upgraded it to the latest version. 
        ///Please open the &quot;Touch Calibration Tool&quot; of Tool menu choose option &apos;Maintenance&amp;Setting&apos;, press the button &apos;Auto Calibration&apos; after reboot.
        /// </summary>
        internal static string Update_Setting_Message {
            get {
                return ResourceManager.GetString("Update_Setting_Message", resourceCulture);
            }
        }
    }
}
