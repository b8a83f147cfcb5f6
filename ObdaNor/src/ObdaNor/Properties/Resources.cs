// Image resources of the driver. The original images are not in the repository: every name
// returns the same blank placeholder (Res/placeholder.png, embedded as ObdaNor.Res.placeholder.png).
namespace ObdaNor.Properties {
    using System.Drawing;

    internal class Resources {

        internal static Bitmap Placeholder {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ObdaNor.Res.placeholder.png")); }
        }
        internal static Bitmap Test_patternWXGA { get { return Placeholder; } }
        internal static Bitmap _1 { get { return Placeholder; } }
        internal static Bitmap _1_1 { get { return Placeholder; } }
        internal static Bitmap _1_2 { get { return Placeholder; } }
        internal static Bitmap _2 { get { return Placeholder; } }
        internal static Bitmap _3 { get { return Placeholder; } }
        internal static Bitmap _3_1 { get { return Placeholder; } }
        internal static Bitmap _3_2 { get { return Placeholder; } }
        internal static Bitmap _3_3 { get { return Placeholder; } }
        internal static Bitmap _3_4 { get { return Placeholder; } }
        internal static Bitmap _4 { get { return Placeholder; } }
        internal static Bitmap _4_1 { get { return Placeholder; } }
        internal static Bitmap _4_2 { get { return Placeholder; } }
        internal static Bitmap _5 { get { return Placeholder; } }
        internal static Bitmap _6 { get { return Placeholder; } }
        internal static Bitmap bar1 { get { return Placeholder; } }
        internal static Bitmap bar1_select { get { return Placeholder; } }
        internal static Bitmap bar2 { get { return Placeholder; } }
        internal static Bitmap bar2_select { get { return Placeholder; } }
        internal static Bitmap bar3 { get { return Placeholder; } }
        internal static Bitmap bar3_select { get { return Placeholder; } }
        internal static Bitmap btn_ok_n { get { return Placeholder; } }
        internal static Bitmap btn_ok_p { get { return Placeholder; } }
        internal static Bitmap ico_green_dot_T { get { return Placeholder; } }
        internal static Bitmap ico_green_dot_W { get { return Placeholder; } }
        internal static Bitmap ico_lang_arb_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_arb_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_eng_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_eng_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_es_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_es_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_fr_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_fr_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_ger_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_ger_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_it_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_it_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_jp_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_jp_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_kr_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_kr_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_ned_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_ned_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_nor_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_nor_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_po_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_po_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_port_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_port_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_rus_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_rus_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_sc_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_sc_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_swe_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_swe_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_tc_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_tc_p { get { return Placeholder; } }
        internal static Bitmap ico_lang_tuk_n { get { return Placeholder; } }
        internal static Bitmap ico_lang_tuk_p { get { return Placeholder; } }
        internal static Bitmap icon_arrow_dw { get { return Placeholder; } }
        internal static Bitmap icon_arrow_dw_down { get { return Placeholder; } }
        internal static Bitmap ins_ico_adj_1 { get { return Placeholder; } }
        internal static Bitmap ins_ico_adj_2 { get { return Placeholder; } }
        internal static Bitmap ins_ico_auto_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_auto_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_bak_gray { get { return Placeholder; } }
        internal static Bitmap ins_ico_bak_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_bak_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_btns_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_btns_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_chk { get { return Placeholder; } }
        internal static Bitmap ins_ico_cls_h { get { return Placeholder; } }
        internal static Bitmap ins_ico_cls_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_drk_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_drk_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_nxt_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_nxt_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_p1_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_p1_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_p2_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_p2_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_p3_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_p3_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_p4_n { get { return Placeholder; } }
        internal static Bitmap ins_ico_p4_p { get { return Placeholder; } }
        internal static Bitmap ins_ico_prev_n { get { return Placeholder; } }
        internal static Bitmap ins_stp_1_1 { get { return Placeholder; } }
        internal static Bitmap ins_stp_1_2 { get { return Placeholder; } }
        internal static Bitmap ins_stp_2 { get { return Placeholder; } }
        internal static Bitmap ins_stp_3_1 { get { return Placeholder; } }
        internal static Bitmap ins_stp_3_2 { get { return Placeholder; } }
        internal static Bitmap ins_stp_3_3 { get { return Placeholder; } }
        internal static Bitmap ins_stp_3_4 { get { return Placeholder; } }
        internal static Bitmap ins_stp_4_1 { get { return Placeholder; } }
        internal static Bitmap ins_stp_4_2 { get { return Placeholder; } }
        internal static Bitmap popup_menu { get { return Placeholder; } }
        internal static Bitmap realtime_ico_lit_n { get { return Placeholder; } }
        internal static Bitmap realtime_ico_lit_p { get { return Placeholder; } }
        internal static Bitmap realtime_ico_nolit_n { get { return Placeholder; } }
        internal static Bitmap realtime_ico_nolit_p { get { return Placeholder; } }
        internal static Bitmap select_bar { get { return Placeholder; } }
        internal static Bitmap select_bar_popup { get { return Placeholder; } }
    }
}
