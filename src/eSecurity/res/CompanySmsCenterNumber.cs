/*
 * Builds two in-memory lookup tables of SMS center numbers and answers reverse lookups from a
 * center number back to where it belongs. UnicomSMSNum is flat and keyed by region, while
 * CMCCSMSNum has two levels, keyed by province and then by city. The constructor fills both tables
 * once through InitData, so every lookup works on data loaded before a caller can reach the
 * object. GetLocationNameBySmsCenterNum returns a carrier name, a region and a city for a match.
 * GetLocationValueIndexBySmsCenterNum returns the same match as a carrier code plus positions in
 * the tables' enumeration order. Both searches try UnicomSMSNum first and return null when no
 * stored value matches exactly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Utilities;
using GaldaDex.IntelliControl.Standard;

namespace eSecurity.res
{
    /// <summary>
    /// Both tables are instance fields, so each new instance rebuilds and holds its own copy of all
    /// the data.
    /// </summary>
    public class CompanySmsCenterNumber
    {
        public CompanySmsCenterNumber()
        {
            // InitData must run exactly once per instance: a second call on the same object would
            // throw ArgumentException, because Dictionary.Add rejects keys that are already
            // present.
            InitData();
        }

        #region 联通短信中心号码
        /// <summary>
        /// Maps a region name to one center number string. The keys mix provinces with cities, for
        /// example 深圳 sits beside 广东. The index lookup reports a key's position in this table as
        /// its region index.
        /// </summary>
        public Dictionary<string, string> UnicomSMSNum = new Dictionary<string, string>();
        //联通短信中心号码

        #endregion

        public Dictionary<string, Dictionary<string, string>> CMCCSMSNum = new Dictionary<string, Dictionary<string, string>>();
        //移动短信中心号码全国变量为省份，省份下又分为各个城市，和相应的短信中心

        /// <summary>
        /// 初始化对应公司的短信中心号码
        /// </summary>
        private void InitData()
        {
            //联通短信中心号码
            UnicomSMSNum.Add("北京", "+8613010112500");
            // Keys must be unique, since a repeated key makes Add throw out of the constructor.
            // The thirty entries enumerate in the order added here, so 北京 is region index 0 and
            // this 上海 entry is index 1.
            UnicomSMSNum.Add("上海", "+8613010314500");
            // 深圳 is a city among province keys; in CMCCSMSNum the same name is a city under 广东, at
            // city index 1.
            UnicomSMSNum.Add("深圳", "+8613010888500");
            UnicomSMSNum.Add("山东", "+8613010171500");
            UnicomSMSNum.Add("江苏", "+8613010341500");
            UnicomSMSNum.Add("浙江", "+8613010360500");
            UnicomSMSNum.Add("福建", "+8613010380500");
            UnicomSMSNum.Add("四川", "+8613010811500");
            UnicomSMSNum.Add("重庆", "+8613010831500");
            UnicomSMSNum.Add("海南", "+8613010501500");
            UnicomSMSNum.Add("黑龙江", "+8613010980500");
            UnicomSMSNum.Add("吉林", "+8613010911500");
            UnicomSMSNum.Add("天津", "+8613010130500");
            UnicomSMSNum.Add("河北", "+8613010180500");
            UnicomSMSNum.Add("内蒙古", "+8613010950500");
            UnicomSMSNum.Add("山西", "+8613010701500");
            UnicomSMSNum.Add("安徽", "+8613010305500");
            UnicomSMSNum.Add("新疆", "+8613010969500");
            UnicomSMSNum.Add("青海", "+8613010776500");
            UnicomSMSNum.Add("甘肃", "+8613010879500");
            UnicomSMSNum.Add("宁夏", "+8613010796500");
            UnicomSMSNum.Add("贵州", "+8613010788500");
            UnicomSMSNum.Add("云南", "+8613010868500");
            UnicomSMSNum.Add("湖南", "+8613010731500");
            UnicomSMSNum.Add("湖北", "+8613010710500");
            // 广东 is region index 25 here but province index 18 in CMCCSMSNum, so an index only has
            // meaning together with the carrier code returned beside it.
            UnicomSMSNum.Add("广东", "+8613010200500");
            UnicomSMSNum.Add("广西", "+8613010591500");
            UnicomSMSNum.Add("河南", "+8613010761500");
            UnicomSMSNum.Add("江西", "+8613010720500");
            // The table ends at 辽宁, region index 29. It has no 陕西 key, which CMCCSMSNum does have.
            UnicomSMSNum.Add("辽宁", "+8613010240500");
           

            //移动短信中心号码
            string phoneLocation = "北京";
            // CMCCSMSNum maps a province to its own city-to-number dictionary. Each province block
            // reassigns phoneLocation and builds a fresh city dictionary before adding cities;
            // reusing the previous instance would leave two province keys pointing at one shared
            // city table. 北京 is province index 0, and its single city key repeats the province
            // name, so a match here names 北京 as both province and city.
            Dictionary<string, string> phoneLocationCenter = new Dictionary<string, string>();
            phoneLocationCenter.Add("北京", "+8613800100500");
            // CMCCSMSNum.Add throws ArgumentException if a province key repeats, so each province
            // may appear in only one block.
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "天津";
            phoneLocationCenter = new Dictionary<string, string>();
            // 天津 is province index 1 with one city, so its number gives {0, 1, 0} from the index
            // lookup.
            phoneLocationCenter.Add("天津", "+8613800220500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "河北";
            phoneLocationCenter = new Dictionary<string, string>();
            // 河北 is province index 2. Its eleven cities take city indexes 0 to 10 in Add order, so
            // the number stored for 保定 yields {0, 2, 1}.
            phoneLocationCenter.Add("石家庄", "+8613800311500");
            phoneLocationCenter.Add("保定", "+8613800312500");
            phoneLocationCenter.Add("衡水", "+8613800318500");
            phoneLocationCenter.Add("邢台", "+8613800319500");
            phoneLocationCenter.Add("邯郸", "+8613800310500");
            phoneLocationCenter.Add("张家口", "+8613800313500");
            phoneLocationCenter.Add("承德", "+8613800314500");
            phoneLocationCenter.Add("唐山", "+8613800315500");
            phoneLocationCenter.Add("廊坊", "+8613800316500");
            phoneLocationCenter.Add("沧州", "+8613800317500");
            phoneLocationCenter.Add("秦皇岛", "+8613800335500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "山西";
            phoneLocationCenter = new Dictionary<string, string>();
            // 山西 is province index 3 with eleven cities, indexes 0 to 10; 榆次 is city index 6.
            phoneLocationCenter.Add("太原", "+8613800351500");
            phoneLocationCenter.Add("大同", "+8613800352500");
            phoneLocationCenter.Add("阳泉", "+8613800353500");
            phoneLocationCenter.Add("朔州", "+8613800349500");
            phoneLocationCenter.Add("吕梁", "+8613800358500");
            phoneLocationCenter.Add("忻州", "+8613800350500");
            phoneLocationCenter.Add("榆次", "+8613800354500");
            phoneLocationCenter.Add("长治", "+8613800355500");
            phoneLocationCenter.Add("晋城", "+8613800356500");
            phoneLocationCenter.Add("临汾", "+8613800357500");
            phoneLocationCenter.Add("运城", "+8613800359500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "内蒙古";
            phoneLocationCenter = new Dictionary<string, string>();
            // 内蒙古 is province index 4 with twelve cities, indexes 0 to 11.
            phoneLocationCenter.Add("呼和浩特", "+8613800471500");
            phoneLocationCenter.Add("包头", "+8613800472500");
            phoneLocationCenter.Add("集宁", "+8613800474500");
            phoneLocationCenter.Add("东胜", "+8613800477500");
            phoneLocationCenter.Add("临河", "+8613800478500");
            phoneLocationCenter.Add("锡林浩特", "+8613800479500");
            phoneLocationCenter.Add("海拉尔", "+8613800470500");
            phoneLocationCenter.Add("赤峰", "+8613800476500");
            phoneLocationCenter.Add("乌海", "+8613800473500");
            phoneLocationCenter.Add("阿拉善左旗", "+8613800483500");
            phoneLocationCenter.Add("通辽", "+8613800475500");
            phoneLocationCenter.Add("乌兰浩特", "+8613800482500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "辽宁";
            phoneLocationCenter = new Dictionary<string, string>();
            // 辽宁 is province index 5 with fourteen cities, indexes 0 to 13, starting with 沈阳 at 0.
            phoneLocationCenter.Add("沈阳", "+8613800240500");
            phoneLocationCenter.Add("大连", "+8613800411500");
            phoneLocationCenter.Add("鞍山", "+8613800412500");
            phoneLocationCenter.Add("抚顺", "+8613800413500");
            phoneLocationCenter.Add("本溪", "+8613800414500");
            phoneLocationCenter.Add("丹东", "+8613800415500");
            phoneLocationCenter.Add("锦州", "+8613800416500");
            phoneLocationCenter.Add("营口", "+8613800417500");
            phoneLocationCenter.Add("阜新", "+8613800418500");
            phoneLocationCenter.Add("辽阳", "+8613800419500");
            phoneLocationCenter.Add("铁岭", "+8613800410500");
            phoneLocationCenter.Add("朝阳", "+8613800421500");
            phoneLocationCenter.Add("盘锦", "+8613800427500");
            phoneLocationCenter.Add("葫芦岛", "+8613800429500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "吉林";
            phoneLocationCenter = new Dictionary<string, string>();
            // 吉林 is province index 6 with nine cities. The city key 吉林 at index 1 repeats the
            // province name but lives in this province's own dictionary, so the keys do not clash.
            phoneLocationCenter.Add("长春", "+8613800431500");
            phoneLocationCenter.Add("吉林", "+8613800432500");
            phoneLocationCenter.Add("延吉", "+8613800433500");
            phoneLocationCenter.Add("四平", "+8613800434500");
            phoneLocationCenter.Add("通化", "+8613800435500");
            phoneLocationCenter.Add("白城", "+8613800436500");
            phoneLocationCenter.Add("辽源", "+8613800437500");
            phoneLocationCenter.Add("松源", "+8613800438500");
            phoneLocationCenter.Add("白山", "+8613800439500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "黑龙江";
            phoneLocationCenter = new Dictionary<string, string>();
            // 黑龙江 is province index 7 with five cities, indexes 0 to 4.
            phoneLocationCenter.Add("哈尔滨", "+8613800451500");
            phoneLocationCenter.Add("齐齐哈尔", "+8613800452500");
            phoneLocationCenter.Add("牡丹江", "+8613800453500");
            phoneLocationCenter.Add("佳木斯", "+8613800454500");
            phoneLocationCenter.Add("大庆", "+8613800459500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "上海";
            phoneLocationCenter = new Dictionary<string, string>();
            // 上海 is province index 8, and its single city key repeats the province name, like 北京.
            phoneLocationCenter.Add("上海", "+8613800210500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "江苏";
            phoneLocationCenter = new Dictionary<string, string>();
            // 江苏 is province index 9 with thirteen cities. City indexes follow Add order, not any
            // ranking, so 南京 is city index 5, not 0.
            phoneLocationCenter.Add("苏州", "+8613800512500");
            phoneLocationCenter.Add("镇江", "+8613800511500");
            phoneLocationCenter.Add("南通", "+8613800513500");
            phoneLocationCenter.Add("常州", "+8613800519500");
            phoneLocationCenter.Add("无锡", "+8613800510500");
            phoneLocationCenter.Add("南京", "+8613800250500");
            phoneLocationCenter.Add("扬州", "+8613800514500");
            phoneLocationCenter.Add("盐城", "+8613800515500");
            phoneLocationCenter.Add("徐州", "+8613800516500");
            phoneLocationCenter.Add("淮阴", "+8613800517500");
            phoneLocationCenter.Add("连云港", "+8613800518500");
            phoneLocationCenter.Add("泰州", "+8613800523500");
            phoneLocationCenter.Add("宿迁", "+8613800527500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "浙江";
            phoneLocationCenter = new Dictionary<string, string>();
            // 浙江 is province index 10 with eleven cities, indexes 0 to 10.
            phoneLocationCenter.Add("杭州", "+8613800571500");
            phoneLocationCenter.Add("宁波", "+8613800574500");
            phoneLocationCenter.Add("嘉兴", "+8613800573500");
            phoneLocationCenter.Add("金华", "+8613800579500");
            phoneLocationCenter.Add("温州", "+8613800577500");
            phoneLocationCenter.Add("衢州", "+8613800570500");
            phoneLocationCenter.Add("舟山", "+8613800580500");
            phoneLocationCenter.Add("湖州", "+8613800572500");
            phoneLocationCenter.Add("绍兴", "+8613800575500");
            phoneLocationCenter.Add("台州", "+8613800576500");
            phoneLocationCenter.Add("丽水", "+8613800578500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "安徽";
            phoneLocationCenter = new Dictionary<string, string>();
            // 安徽 is province index 11 with sixteen cities; 滁州 is added first, so it is city index
            // 0 and 合肥 is 1.
            phoneLocationCenter.Add("滁州", "+8613800550500");
            phoneLocationCenter.Add("合肥", "+8613800551500");
            phoneLocationCenter.Add("蚌埠", "+8613800552500");
            phoneLocationCenter.Add("芜湖", "+8613800553500");
            phoneLocationCenter.Add("淮南", "+8613800554500");
            phoneLocationCenter.Add("马鞍山", "+8613800555500");
            phoneLocationCenter.Add("安庆", "+8613800556500");
            phoneLocationCenter.Add("宿州", "+8613800557500");
            phoneLocationCenter.Add("阜阳", "+8613800558500");
            phoneLocationCenter.Add("黄山", "+8613800559500");
            phoneLocationCenter.Add("淮北", "+8613800561500");
            phoneLocationCenter.Add("铜陵", "+8613800562500");
            phoneLocationCenter.Add("宣城", "+8613800563500");
            phoneLocationCenter.Add("六安", "+8613800564500");
            phoneLocationCenter.Add("巢湖", "+8613800565500");
            phoneLocationCenter.Add("贵池", "+8613800566500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "福建";
            phoneLocationCenter = new Dictionary<string, string>();
            // 福建 is province index 12 with nine cities, indexes 0 to 8.
            phoneLocationCenter.Add("福州", "+8613800591500");
            phoneLocationCenter.Add("厦门", "+8613800592500");
            phoneLocationCenter.Add("宁德", "+8613800593500");
            phoneLocationCenter.Add("莆田", "+8613800594500");
            phoneLocationCenter.Add("泉州", "+8613800595500");
            phoneLocationCenter.Add("漳州", "+8613800596500");
            phoneLocationCenter.Add("龙岩", "+8613800597500");
            phoneLocationCenter.Add("三明", "+8613800598500");
            phoneLocationCenter.Add("南平", "+8613800599500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "江西";
            phoneLocationCenter = new Dictionary<string, string>();
            // 江西 is province index 13 with eleven cities, indexes 0 to 10.
            phoneLocationCenter.Add("南昌", "+8613800791500");
            phoneLocationCenter.Add("上饶", "+8613800793500");
            phoneLocationCenter.Add("鹰潭", "+8613800701500");
            phoneLocationCenter.Add("抚州", "+8613800794500");
            phoneLocationCenter.Add("九江", "+8613800792500");
            phoneLocationCenter.Add("宜春", "+8613800795500");
            phoneLocationCenter.Add("吉安", "+8613800796500");
            phoneLocationCenter.Add("赣州", "+8613800797500");
            phoneLocationCenter.Add("景德镇", "+8613800798500");
            phoneLocationCenter.Add("萍乡", "+8613800799500");
            phoneLocationCenter.Add("新余", "+8613800790500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "山东";
            phoneLocationCenter = new Dictionary<string, string>();
            // 山东 is province index 14 with seventeen cities; 青岛 is city index 0 and 济南 is 1.
            phoneLocationCenter.Add("青岛", "+8613800532500");
            phoneLocationCenter.Add("济南", "+8613800531500");
            phoneLocationCenter.Add("淄博", "+8613800533500");
            phoneLocationCenter.Add("潍坊", "+8613800536500");
            phoneLocationCenter.Add("烟台", "+8613800535500");
            phoneLocationCenter.Add("威海", "+8613800631500");
            phoneLocationCenter.Add("临沂", "+8613800539500");
            phoneLocationCenter.Add("莱芜", "+8613800634500");
            phoneLocationCenter.Add("聊城", "+8613800635500");
            phoneLocationCenter.Add("日照", "+8613800633500");
            phoneLocationCenter.Add("枣庄", "+8613800632500");
            phoneLocationCenter.Add("德州", "+8613800534500");
            phoneLocationCenter.Add("济宁", "+8613800537500");
            phoneLocationCenter.Add("荷泽", "+8613800530500");
            phoneLocationCenter.Add("泰安", "+8613800538500");
            phoneLocationCenter.Add("东营", "+8613800546500");
            phoneLocationCenter.Add("滨州", "+8613800543500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "河南";
            phoneLocationCenter = new Dictionary<string, string>();
            // 河南 is province index 15 with seventeen cities, indexes 0 to 16.
            phoneLocationCenter.Add("郑州", "+8613800371500");
            phoneLocationCenter.Add("许昌", "+8613800374500");
            phoneLocationCenter.Add("开封", "+8613800378500");
            phoneLocationCenter.Add("商丘", "+8613800370500");
            phoneLocationCenter.Add("漯河", "+8613800395500");
            phoneLocationCenter.Add("周口", "+8613800394500");
            phoneLocationCenter.Add("平顶山", "+8613800375500");
            phoneLocationCenter.Add("信阳", "+8613800376500");
            phoneLocationCenter.Add("南阳", "+8613800377500");
            phoneLocationCenter.Add("洛阳", "+8613800379500");
            phoneLocationCenter.Add("焦作", "+8613800391500");
            phoneLocationCenter.Add("新乡", "+8613800373500");
            phoneLocationCenter.Add("鹤壁", "+8613800392500");
            phoneLocationCenter.Add("驻马店", "+8613800396500");
            phoneLocationCenter.Add("濮阳", "+8613800393500");
            phoneLocationCenter.Add("安阳", "+8613800372500");
            phoneLocationCenter.Add("三门峡", "+8613800398500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "湖北";
            phoneLocationCenter = new Dictionary<string, string>();
            // 湖北 is province index 16 with eleven cities, indexes 0 to 10.
            phoneLocationCenter.Add("武汉", "+8613800270500");
            phoneLocationCenter.Add("襄樊", "+8613800710500");
            phoneLocationCenter.Add("孝感", "+8613800712500");
            phoneLocationCenter.Add("咸宁", "+8613800715500");
            phoneLocationCenter.Add("荆州", "+8613800716500");
            phoneLocationCenter.Add("宜昌", "+8613800717500");
            phoneLocationCenter.Add("恩施", "+8613800718500");
            phoneLocationCenter.Add("十堰", "+8613800719500");
            phoneLocationCenter.Add("随州", "+8613800722500");
            phoneLocationCenter.Add("荆门", "+8613800724500");
            phoneLocationCenter.Add("江汉", "+8613800728500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "湖南";
            phoneLocationCenter = new Dictionary<string, string>();
            // 湖南 is province index 17 with fourteen cities, indexes 0 to 13.
            phoneLocationCenter.Add("长沙", "+8613800731500");
            phoneLocationCenter.Add("常德", "+8613800736500");
            phoneLocationCenter.Add("衡阳", "+8613800734500");
            phoneLocationCenter.Add("邵阳", "+8613800739500");
            phoneLocationCenter.Add("岳阳", "+8613800730500");
            phoneLocationCenter.Add("益阳", "+8613800737500");
            phoneLocationCenter.Add("湘潭", "+8613800732500");
            phoneLocationCenter.Add("株州", "+8613800733500");
            phoneLocationCenter.Add("张家界", "+8613800744500");
            phoneLocationCenter.Add("郴州", "+8613800735500");
            phoneLocationCenter.Add("娄底", "+8613800738500");
            phoneLocationCenter.Add("吉首", "+8613800743500");
            phoneLocationCenter.Add("怀化", "+8613800745500");
            phoneLocationCenter.Add("永州", "+8613800746500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "广东";
            phoneLocationCenter = new Dictionary<string, string>();
            // 广东 is province index 18 with twenty-two cities. 深圳 is city index 1 here, so its
            // number in this table gives {0, 18, 1}.
            phoneLocationCenter.Add("广州", "+8613800200500");
            phoneLocationCenter.Add("深圳", "+8613800755500");
            phoneLocationCenter.Add("汕头", "+8613800754500");
            phoneLocationCenter.Add("韶关", "+8613800751500");
            phoneLocationCenter.Add("清远", "+8613800763500");
            phoneLocationCenter.Add("潮州", "+8613800768500");
            phoneLocationCenter.Add("揭阳", "+8613800663500");
            phoneLocationCenter.Add("湛江", "+8613800759500");
            phoneLocationCenter.Add("茂名", "+8613800668500");
            phoneLocationCenter.Add("江门", "+8613800750500");
            phoneLocationCenter.Add("东莞", "+8613800769500");
            phoneLocationCenter.Add("河源", "+8613800762500");
            phoneLocationCenter.Add("梅州", "+8613800753500");
            phoneLocationCenter.Add("汕尾", "+8613800660500");
            phoneLocationCenter.Add("佛山", "+8613800757500");
            phoneLocationCenter.Add("云浮", "+8613800766500");
            phoneLocationCenter.Add("顺德", "+8613800765500");
            phoneLocationCenter.Add("肇庆", "+8613800758500");
            phoneLocationCenter.Add("阳江", "+8613800662500");
            phoneLocationCenter.Add("珠海", "+8613800756500");
            phoneLocationCenter.Add("中山", "+8613800760500");
            phoneLocationCenter.Add("惠州", "+8613800752500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "广西";
            phoneLocationCenter = new Dictionary<string, string>();
            // 广西 is province index 19 with ten cities, indexes 0 to 9.
            phoneLocationCenter.Add("南宁", "+8613800771500");
            phoneLocationCenter.Add("柳州", "+8613800772500");
            phoneLocationCenter.Add("桂林", "+8613800773500");
            phoneLocationCenter.Add("梧州", "+8613800774500");
            phoneLocationCenter.Add("玉林", "+8613800775500");
            phoneLocationCenter.Add("百色", "+8613800776500");
            phoneLocationCenter.Add("钦州", "+8613800777500");
            phoneLocationCenter.Add("河池", "+8613800778500");
            phoneLocationCenter.Add("北海", "+8613800779500");
            phoneLocationCenter.Add("防城港", "+8613800770500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "海南";
            phoneLocationCenter = new Dictionary<string, string>();
            // 海南 is province index 20. Its only city key is 海口, so unlike the 北京 block, a match
            // reports a city name different from the province.
            phoneLocationCenter.Add("海口", "+8613800898500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "重庆";
            phoneLocationCenter = new Dictionary<string, string>();
            // 重庆 is province index 21, with one city key repeating the province name.
            phoneLocationCenter.Add("重庆", "+8613800230500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "四川";
            phoneLocationCenter = new Dictionary<string, string>();
            // 四川 is province index 22 with nineteen cities, indexes 0 to 18.
            phoneLocationCenter.Add("成都", "+8613800280500");
            phoneLocationCenter.Add("攀枝花", "+8613800812500");
            phoneLocationCenter.Add("自贡", "+8613800813500");
            phoneLocationCenter.Add("绵阳", "+8613800816500");
            phoneLocationCenter.Add("南充", "+8613800817500");
            phoneLocationCenter.Add("广安", "+8613800826500");
            phoneLocationCenter.Add("宜宾", "+8613800831500");
            phoneLocationCenter.Add("内江", "+8613800832500");
            phoneLocationCenter.Add("乐山", "+8613800833500");
            phoneLocationCenter.Add("西昌", "+8613800834500");
            phoneLocationCenter.Add("雅安", "+8613800835500");
            phoneLocationCenter.Add("康定", "+8613800836500");
            phoneLocationCenter.Add("马尔康", "+8613800837500");
            phoneLocationCenter.Add("德阳", "+8613800838500");
            phoneLocationCenter.Add("广元", "+8613800839500");
            phoneLocationCenter.Add("泸州", "+8613800830500");
            phoneLocationCenter.Add("遂宁", "+8613800825500");
            phoneLocationCenter.Add("巴中", "+8613800827500");
            phoneLocationCenter.Add("达川", "+8613800818500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "贵州";
            phoneLocationCenter = new Dictionary<string, string>();
            // 贵州 is province index 23 with one city, 贵阳, at city index 0.
            phoneLocationCenter.Add("贵阳", "+8613800851500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "云南";
            phoneLocationCenter = new Dictionary<string, string>();
            // 云南 is province index 24 with ten cities, indexes 0 to 9.
            phoneLocationCenter.Add("昆明", "+8613800871500");
            phoneLocationCenter.Add("玉溪", "+8613800877500");
            phoneLocationCenter.Add("曲靖", "+8613800874500");
            phoneLocationCenter.Add("保山", "+8613800875500");
            phoneLocationCenter.Add("思茅", "+8613800879500");
            phoneLocationCenter.Add("楚雄", "+8613800878500");
            phoneLocationCenter.Add("文山", "+8613800876500");
            phoneLocationCenter.Add("丽江", "+8613800888500");
            phoneLocationCenter.Add("个旧", "+8613800873500");
            phoneLocationCenter.Add("大理", "+8613800872500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "陕西";
            phoneLocationCenter = new Dictionary<string, string>();
            // 陕西 is province index 25 with nine cities; this province has no counterpart key in
            // UnicomSMSNum.
            phoneLocationCenter.Add("西安", "+8613800290500");
            phoneLocationCenter.Add("延安", "+8613800911500");
            phoneLocationCenter.Add("榆林", "+8613800912500");
            phoneLocationCenter.Add("渭南", "+8613800913500");
            phoneLocationCenter.Add("商洛", "+8613800914500");
            phoneLocationCenter.Add("安康", "+8613800915500");
            phoneLocationCenter.Add("汉中", "+8613800916500");
            phoneLocationCenter.Add("宝鸡", "+8613800917500");
            phoneLocationCenter.Add("咸阳", "+8613800910500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "甘肃";
            phoneLocationCenter = new Dictionary<string, string>();
            // 甘肃 is province index 26 with twelve cities, indexes 0 to 11.
            phoneLocationCenter.Add("兰州", "+8613800931500");
            phoneLocationCenter.Add("白银", "+8613800943500");
            phoneLocationCenter.Add("临夏", "+8613800930500");
            phoneLocationCenter.Add("甘南", "+8613800941500");
            phoneLocationCenter.Add("张掖", "+8613800936500");
            phoneLocationCenter.Add("金昌", "+8613800935500");
            phoneLocationCenter.Add("酒泉", "+8613800937500");
            phoneLocationCenter.Add("天水", "+8613800938500");
            phoneLocationCenter.Add("定西", "+8613800932500");
            phoneLocationCenter.Add("平凉", "+8613800933500");
            phoneLocationCenter.Add("庆阳", "+8613800934500");
            phoneLocationCenter.Add("陇南", "+8613800939500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "青海";
            phoneLocationCenter = new Dictionary<string, string>();
            // 青海 is province index 27 with one city, 西宁.
            phoneLocationCenter.Add("西宁", "+8613800971500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "宁夏";
            phoneLocationCenter = new Dictionary<string, string>();
            // 宁夏 is province index 28 with one city, 银川.
            phoneLocationCenter.Add("银川", "+8613800951500");
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);

            phoneLocation = "新疆";
            phoneLocationCenter = new Dictionary<string, string>();
            // 新疆 is province index 29 with sixteen cities, indexes 0 to 15.
            phoneLocationCenter.Add("乌鲁木齐", "+8613800991500");
            phoneLocationCenter.Add("克拉玛依", "+8613800990500");
            phoneLocationCenter.Add("石河子", "+8613800992500");
            phoneLocationCenter.Add("奎屯", "+8613800993500");
            phoneLocationCenter.Add("昌吉", "+8613800994500");
            phoneLocationCenter.Add("吐鲁番", "+8613800995500");
            phoneLocationCenter.Add("库尔勒", "+8613800996500");
            phoneLocationCenter.Add("阿克苏", "+8613800997500");
            phoneLocationCenter.Add("喀什", "+8613800998500");
            phoneLocationCenter.Add("伊宁", "+8613800999500");
            phoneLocationCenter.Add("塔城", "+8613800901500");
            phoneLocationCenter.Add("哈密", "+8613800902500");
            phoneLocationCenter.Add("和田", "+8613800903500");
            phoneLocationCenter.Add("阿勒泰", "+8613800906500");
            phoneLocationCenter.Add("阿图什", "+8613800908500");
            phoneLocationCenter.Add("博州", "+8613800909500");
            // This is the thirtieth and last province added, so province indexes in CMCCSMSNum run
            // from 0 to 29.
            CMCCSMSNum.Add(phoneLocation, phoneLocationCenter);
        }

        /// <summary>
        /// 根据短信中心号码得到该短信中心相应的省份，公司，城市信息
        /// </summary>
        /// <param name="SmsCenterNumber">短信中心号码</param>
        public string[] GetLocationNameBySmsCenterNum(string SmsCenterNumber)
        {
            // Slot 0 holds the carrier name, slot 1 the region or province and slot 2 the city. A
            // new array is built on each call, so a caller may keep it.
            string[] info = new string[3];
            foreach (string num in UnicomSMSNum.Keys)
            {
                // Matching is exact ordinal string equality on the stored value. A number written
                // without the leading +86, or with spaces, matches nothing and the search falls
                // through.
                if (UnicomSMSNum[num].Equals(SmsCenterNumber))
                {
                    info[0] = "中国联通";
                    info[1] = num;
                    // UnicomSMSNum has no city level, so slot 2 is the empty string rather than
                    // null. For the 上海 entry, the result is the carrier string, 上海, and an empty
                    // string.
                    info[2] = string.Empty;
                    // The first matching key ends the search, so CMCCSMSNum is not consulted for a
                    // number found here.
                    return info;
                }
            }

            // Reached only when no UnicomSMSNum value matched. It walks every province and every
            // city within it until a value matches. The number stored for 广东/深圳 returns the
            // carrier string, 广东 and 深圳.
            foreach (string prince in CMCCSMSNum.Keys)
            {
                foreach (string city in CMCCSMSNum[prince].Keys)
                {
                    if (CMCCSMSNum[prince][city].Equals(SmsCenterNumber))
                    {
                        info[0] = "中国移动";
                        info[1] = prince;
                        info[2] = city;
                        return info;
                    }
                }
            }
            // A miss returns null, not an empty array, so callers must check for null before
            // reading any slot.
            return null;
        }

        /// <summary>
        /// Returns {carrier code, region or province index, city index} for the first exact match,
        /// with 1 for UnicomSMSNum and 0 for CMCCSMSNum, or null when nothing matches. Indexes
        /// count keys in each dictionary's enumeration order, which for these add-only dictionaries
        /// follows the Add calls in InitData. Inserting or reordering entries there shifts the
        /// indexes callers receive.
        /// </summary>
        public int[] GetLocationValueIndexBySmsCenterNum(string SmsCenterNumber)
        {
            int[] index = new int[3];
            // i counts region or province positions and j counts city positions. j stays 0 through
            // the UnicomSMSNum pass because that table has no city level.
            int i = 0, j = 0;
            //检查是否有运营商省为联通的短信中心号
            foreach (string num in UnicomSMSNum.Keys)
            {
                if (UnicomSMSNum[num].Equals(SmsCenterNumber))
                {
                    // For the 上海 entry, i is 1 at the match, giving {1, 1, 0}.
                    index[0] = 1;
                    index[1] = i;
                    index[2] = j;
                    return index;
                }
                // i advances only after a key that did not match, so at a match it equals that
                // key's position.
                i++;
            }
            //检查是否有运营商为移动的短信中心号码
            i = 0;
            // i was reset to 0 just before this loop. Without the reset it would still be 30 after
            // the UnicomSMSNum pass, and province positions would continue from there.
            foreach (string prince in CMCCSMSNum.Keys)
            {
                // j restarts for each province so it counts cities within that province only;
                // otherwise 天津's single city would report index 1 after 北京's city.
                j = 0;
                foreach (string city in CMCCSMSNum[prince].Keys)
                {
                    if (CMCCSMSNum[prince][city].Equals(SmsCenterNumber))
                    {
                        // CMCCSMSNum gets code 0 although it is searched second; the carrier code
                        // does not follow search order.
                        index[0] = 0;
                        index[1] = i;
                        index[2] = j;
                        return index;
                    }
                    // j advances only after a city that did not match, so at a match it is that
                    // city's position within its province.
                    j++;
                }
                i++;
            }
            // A miss returns null, the same as in GetLocationNameBySmsCenterNum.
            return null;
        }
    }
}
