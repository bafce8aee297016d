namespace LANREZO.CJ.Lib.CJ.LinkSearchService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void searchCompletedEventHandler(object sender, searchCompletedEventArgs e);
}

#pragma warning restore 1591

namespace LANREZO.CJ.Lib.CJ.LinkSearchService {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://link.service.cj.com")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LinkSearchResponse {
        
        private int currentPageField;
        
        private LinkData[] linksField;
        
        private int resultsPerpageField;
        
        private int totalResultsField;
        
        /// <remarks/>
        public int currentPage {
            get {
                return this.currentPageField;
            }
            set {
                this.currentPageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public LinkData[] links {
            get {
                return this.linksField;
            }
            set {
                this.linksField = value;
            }
        }
        
        /// <remarks/>
        public int resultsPerpage {
            get {
                return this.resultsPerpageField;
            }
            set {
                this.resultsPerpageField = value;
            }
        }
        
        /// <remarks/>
        public int totalResults {
            get {
                return this.totalResultsField;
            }
            set {
                this.totalResultsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://vo.domain.cj.com")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LinkData {
        
        private string cidField;
        
        private string clickCommissionField;
        
        private string creativeHeightField;
        
        private string creativeWidthField;
        
        private string leadCommissionField;
        
        private string linkCodeHTMLField;
        
        private string linkCodeJavascriptField;
        
        private string linkDescriptionField;
        
        private string linkDestinationField;
        
        private string linkIdField;
        
        private string linkNameField;
        
        private string linkTypeField;
        
        private string nameField;
        
        private string networkRankField;
        
        private string performanceIncentivesField;
        
        private string relationshipStatusField;
        
        private string saleCommissionField;
        
        private string sevenDayEPCField;
        
        private string threeMonthEPCField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cid {
            get {
                return this.cidField;
            }
            set {
                this.cidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string clickCommission {
            get {
                return this.clickCommissionField;
            }
            set {
                this.clickCommissionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string creativeHeight {
            get {
                return this.creativeHeightField;
            }
            set {
                this.creativeHeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string creativeWidth {
            get {
                return this.creativeWidthField;
            }
            set {
                this.creativeWidthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string leadCommission {
            get {
                return this.leadCommissionField;
            }
            set {
                this.leadCommissionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkCodeHTML {
            get {
                return this.linkCodeHTMLField;
            }
            set {
                this.linkCodeHTMLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkCodeJavascript {
            get {
                return this.linkCodeJavascriptField;
            }
            set {
                this.linkCodeJavascriptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkDescription {
            get {
                return this.linkDescriptionField;
            }
            set {
                this.linkDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkDestination {
            get {
                return this.linkDestinationField;
            }
            set {
                this.linkDestinationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkId {
            get {
                return this.linkIdField;
            }
            set {
                this.linkIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkName {
            get {
                return this.linkNameField;
            }
            set {
                this.linkNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string linkType {
            get {
                return this.linkTypeField;
            }
            set {
                this.linkTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string networkRank {
            get {
                return this.networkRankField;
            }
            set {
                this.networkRankField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string performanceIncentives {
            get {
                return this.performanceIncentivesField;
            }
            set {
                this.performanceIncentivesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string relationshipStatus {
            get {
                return this.relationshipStatusField;
            }
            set {
                this.relationshipStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string saleCommission {
            get {
                return this.saleCommissionField;
            }
            set {
                this.saleCommissionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string sevenDayEPC {
            get {
                return this.sevenDayEPCField;
            }
            set {
                this.sevenDayEPCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string threeMonthEPC {
            get {
                return this.threeMonthEPCField;
            }
            set {
                this.threeMonthEPCField = value;
            }
        }
    }
}
