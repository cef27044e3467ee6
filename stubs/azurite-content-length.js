// Loaded into Azurite (node --require): its 204 answers get "Content-Length: 0", as Azure Storage's
// own have. Without a length, Mono's HttpWebRequest closes the connection after a 204, and that close
// can abort the next request on the same thread; the storage client then sends an insert or a delete
// twice.
const http = require("http");
const writeHead = http.ServerResponse.prototype.writeHead;
http.ServerResponse.prototype.writeHead = function (statusCode, ...rest) {
    if (statusCode === 204) this.setHeader("Content-Length", "0");
    return writeHead.call(this, statusCode, ...rest);
};
