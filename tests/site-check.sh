#!/bin/bash
# End-to-end check of the Planning Connector site: starts it (./site.sh) on a fresh stand-in
# database with an SMTP sink on 127.0.0.1:25, calls each web method with curl and a cookie jar,
# prints "PASS name" or "FAIL name" per check, and stops everything.
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
PORT="${SITE_CHECK_PORT:-8090}"
URL="http://127.0.0.1:$PORT/PlanningConnectorService.asmx"
WORK="$(mktemp -d)"
C=http://www.connector-vendor.example/webservices/connectors/common
V=http://www.vendor.example/schema/uniform/72b/common/connectortypes
P=http://www.galreno.example/webservices/connectors/planning
D=http://www.galreno.example/schema/uniform/72b/planning/dc/dctypes
Q=http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes
U=http://www.vendor.example/schema/uniform/72b/common/uniformtypes

soap() { # JAR ACTION BODY
	curl -s -m 120 -b "$WORK/$1" -c "$WORK/$1" -H 'Content-Type: text/xml; charset=utf-8' -H "SOAPAction: \"$2\"" \
		--data "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>$3</soap:Body></soap:Envelope>" "$URL"
}
check() { # NAME PATTERN TEXT
	if echo "$3" | grep -q -- "$2"; then echo "PASS $1"; else echo "FAIL $1"; echo "$3" | head -c 600; echo; fi
}
logon() { soap "$1" $C/actions/LogonToConnector "<LogonToConnector xmlns=\"$C/messagetypes\"><UniformLoginCredentials xmlns=\"http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes\"><DatabaseID xmlns=\"$V\">LIVE</DatabaseID><UniformUserName xmlns=\"$V\">PLANNER</UniformUserName><UniformPassword xmlns=\"$V\">$2</UniformPassword></UniformLoginCredentials></LogonToConnector>"; }
codelist() { soap "$1" $C/actions/GetCnCodeList "<GetCnCodeList xmlns=\"$C/messagetypes\"><ListName>$2</ListName></GetCnCodeList>"; }
byref() { soap "$1" $P/actions/GetDcApplicationByReferenceValue "<GetDcApplicationByReferenceValue xmlns=\"$P/messagetypes\"><ReferenceValue>$2</ReferenceValue></GetDcApplicationByReferenceValue>"; }

SITE="$ROOT/GALRENO.Web.Connectors.Planning/site"
"$ROOT/site.sh" stop
rm -f "$SITE/App_Data/uniform.db"
python3 -c "
import asyncore, smtpd, sys
class Sink(smtpd.SMTPServer):
    def process_message(self, peer, mailfrom, rcpttos, data, **kw):
        open('$WORK/mail.txt', 'a').write('To: %s\n%s\n' % (rcpttos, data.decode() if isinstance(data, bytes) else data))
Sink(('127.0.0.1', 25), None)
asyncore.loop()" 2>/dev/null &
SMTP=$!
"$ROOT/site.sh" start "$PORT" > /dev/null

check "aliases" "<DatabaseID>LIVE</DatabaseID>" "$(soap a $C/actions/GetUniformDatabaseAliases "<GetUniformDatabaseAliases xmlns=\"$C/messagetypes\"/>")"
check "code list before logon is refused" "has not logged in" "$(codelist a DCAPPTYP)"
check "logon with a bad password fails" "<LogonSuccessful>false</LogonSuccessful>" "$(logon a wrong)"
check "logon" "<LogonSuccessful>true</LogonSuccessful>" "$(logon a secret)"
check "logon again is already logged in" "Already logged in." "$(logon a secret)"
check "login status" "<LoggedIn>true</LoggedIn>" "$(soap a $C/actions/GetConnectorLoginStatus "<GetConnectorLoginStatus xmlns=\"$C/messagetypes\"/>")"
check "code list" "<CodeValue>FUL</CodeValue><CodeText>Full</CodeText>" "$(codelist a DCAPPTYP)"
check "unknown code list" "no CnCodeList matching" "$(codelist a NOSUCH)"
check "application by reference" "<ApplicationKeyValue>DCAPP0000001</ApplicationKeyValue>" "$(byref a 26/00001/FUL)"
check "application by reference, none" "<GetDcApplicationByReferenceValueResponse xmlns=\"$P/messagetypes\" />" "$(byref a NONE)"
check "applications by alternative reference" "DCAPP0000002" "$(soap a $P/actions/GetDcApplicationsByAlternativeReference "<GetDcApplicationsByAlternativeReference xmlns=\"$P/messagetypes\"><AlternativeReference>PP-0001</AlternativeReference></GetDcApplicationsByAlternativeReference>")"
check "application by technical key" "<ReferenceValue>26/00002/HOU</ReferenceValue>" "$(soap a $P/actions/GetDcApplicationByTechnicalKey "<GetDcApplicationByTechnicalKey xmlns=\"$P/messagetypes\"><TechnicalKeyValue>DCAPP0000002</TechnicalKeyValue></GetDcApplicationByTechnicalKey>")"
check "application status" "<CodeText>Approved</CodeText>" "$(soap a $P/actions/GetDcApplicationStatus "<GetDcApplicationStatus xmlns=\"$P/messagetypes\"><TechnicalKeyValue>DCAPP0000002</TechnicalKeyValue></GetDcApplicationStatus>")"
check "status of an unknown application" "There is no DC Application" "$(soap a $P/actions/GetDcApplicationStatus "<GetDcApplicationStatus xmlns=\"$P/messagetypes\"><TechnicalKeyValue>NONE</TechnicalKeyValue></GetDcApplicationStatus>")"
create() { # UPRN ADDRESS
	soap a $P/actions/CreateDcApplication "<CreateDcApplication xmlns=\"$P/messagetypes\"><SubmittedDcApplication xmlns=\"$D\"><q:SiteLocation xmlns:q=\"$Q\"><UPRN>$1</UPRN><Address>$2</Address></q:SiteLocation><q:TypeOfApplication xmlns:q=\"$Q\"><ApplicationType>HOU</ApplicationType></q:TypeOfApplication><q:Proposal xmlns:q=\"$Q\">Porch</q:Proposal><q:ApplicationFee xmlns:q=\"$Q\"><FeeAmount>103</FeeAmount><PaymentDetails><AmountReceived xmlns=\"$U\">103</AmountReceived><PayerName xmlns=\"$U\">A Payer</PayerName></PaymentDetails></q:ApplicationFee></SubmittedDcApplication></CreateDcApplication>"
}
NEW="$(create 100012345678 "1 HIGH STREET")"
check "create application" ">DCAPP0000003</ApplicationKeyValue>" "$NEW"
REF="$(echo "$NEW" | sed -n 's/.*<ReferenceValue[^>]*>\([^<]*\)<.*/\1/p')"
check "new application found by its reference" ">OCC</PropertyStatus>" "$(byref a "$REF")"
check "new application has the configured officer" ">JBLOGGS</CaseOfficer>" "$(byref a "$REF")"
check "create with an unknown UPRN fails" "does not match with any BLPU" "$(create 123 "1 HIGH STREET")"
check "invalid envelope is refused" "invalid child element" "$(curl -s -m 60 -H 'Content-Type: text/xml; charset=utf-8' -H "SOAPAction: \"$C/actions/GetConnectorLoginStatus\"" --data "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Bogus/><soap:Body/></soap:Envelope>" "$URL")"
check "a second session's logon" "<LogonSuccessful>true</LogonSuccessful>" "$(logon b secret)"
check "the first session logs in again" "DCAPP0000001" "$(byref a 26/00001/FUL)"
grep -q "Attempting to force re-login" "$SITE/App_Data/connector.log" && echo "PASS forced re-login logged" || echo "FAIL forced re-login logged"
check "logoff" ">true</LogoffSuccessful>" "$(soap a $C/actions/LogoffFromConnector "<LogoffFromConnector xmlns=\"$C/messagetypes\"/>")"
check "logged off" "<LoggedIn>false</LoggedIn>" "$(soap a $C/actions/GetConnectorLoginStatus "<GetConnectorLoginStatus xmlns=\"$C/messagetypes\"/>")"
check "help page lists the documents" "wsdl/PlanningConnector-Interface-1.0.wsdl" "$(curl -s -m 60 "$URL")"
check "wsdl" "location=\"/wsdl/PlanningConnector-Interface-1.0.wsdl\"" "$(curl -s -m 60 "$URL?wsdl")"
check "planning interface document" "<wsdl:binding name=\"PlanningConnectorSoapBinding\"" "$(curl -s -m 60 "http://127.0.0.1:$PORT/wsdl/PlanningConnector-Interface-1.0.wsdl")"
check "common interface document" "<wsdl:binding name=\"CommonConnectorSoapBinding\"" "$(curl -s -m 60 "http://127.0.0.1:$PORT/wsdl/CommonConnector-Interface-1.0.wsdl")"
check "schema document of the help page" "name=\"LoginCredentials\"" "$(curl -s -m 60 "http://127.0.0.1:$PORT/schema/vendor.example-schema-uniform-72b-common-connectortypes.xsd")"
check "body against the message schema is refused" "XmlSchemaException" "$(soap a $C/actions/GetCnCodeList "<GetCnCodeList xmlns=\"$C/messagetypes\"><Bogus/></GetCnCodeList>")"
sleep 2
check "new application e-mail" "A new UNI-form Planning Application has been created" "$(cat "$WORK/mail.txt" 2>/dev/null)"
check "error e-mail" "An error has been generated by the UNI-form Planning Connector" "$(cat "$WORK/mail.txt" 2>/dev/null)"

"$ROOT/site.sh" stop
kill $SMTP 2>/dev/null
rm -rf "$WORK"
